// Stand-in for Google's VR SDK for Unity: GazeInputModule clicks the Button on the object that the
// host says is under the gaze (gazedObject); ControllerState is the controller's state, read by no one.
using UnityEngine;
using UnityEngine.UI;

public class GazeInputModule : MonoBehaviour
{
    public GameObject gazedObject;

    public void HandleTrigger()
    {
        Button button = gazedObject != null ? gazedObject.GetComponent<Button>() : null;
        if (button != null) button.onClick.Invoke();
    }
}

namespace Gvr.Internal
{
    public class ControllerState { }
}
