using UnityEngine;

namespace Gvr.Internal
{
  /// Internal interface that communicates with the underlying platform-specific
  /// GVR library. Not exposed to the public API.
  ///
  /// This interface and its implementors are internal to the Google VR SDK for
  /// Unity NDK plugin, and are not for public use.
  internal interface IControllerProvider
  {
    /// Forwards the GVR library's onPause event.
    void OnPause();

    /// Forwards the GVR library's onResume event.
    void OnResume();

    /// Reads the most up-to-date controller state into outState.
    /// @param[out] outState Destination to receive the controller state.
    void ReadState(ControllerState outState);
  }
}  // namespace Gvr.Internal
