/// @file GvrIntegralTypes.cs
/// @brief This header defines integral types that are guaranteed to be the same size across platforms
///     and build environments.

/// @defgroup General General Types
/// @brief General types that are utilized across multiple pieces of API.
/// @{

/// @brief Represents the current state of the bluetooth connection to the controller.
public enum GvrConnectionState : int
{
    /// Bluetooth is disconnected.
    Disconnected = 0,
    /// Bluetooth is connecting to the controller.
    Connecting = 2,
    /// Bluetooth is connected to the controller.
    Connected = 3,
    /// Bluetooth is scanning for controllers.
    Scanning = 1,
    /// Bluetooth had an error.
    Error = 4
}
/// @}
