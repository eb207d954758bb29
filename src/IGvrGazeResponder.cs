/*
 * Objects implementing this interface receive gaze enter, exit and trigger events.
 */
using UnityEngine;

public interface IGvrGazeResponder {
  /// A method required for being able to respond to gaze events.
  void OnGazeEnter();
  /// A method required for being able to respond to gaze events.
  void OnGazeExit();
  /// A method required for being able to respond to gaze trigger events.
  void OnGazeTrigger();
}
