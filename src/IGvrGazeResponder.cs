using UnityEngine;

/// <summary>
/// Defines an interface for components that can respond to gaze events.
/// </summary>
public interface IGvrGazeResponder {

  /// <summary>
  /// Called by the gaze input module when the user's gaze begins hovering over the object.
  /// </summary>
  void OnGazeEnter();

  /// <summary>
  /// Called by the gaze input module when the user's gaze stops hovering over the object.
  /// </summary>
  void OnGazeExit();

  /// <summary>
  /// Called by the gaze input module when the user is triggering a "click" action while gazing at
  /// the object.
  /// </summary>
  void OnGazeTrigger();
}
