namespace Gvr.Internal {

  /// <summary>
  /// Pause and resume come on the main thread; ReadState fills a caller-supplied object rather than
  /// returning one.
  /// </summary>
  internal interface IControllerProvider {

    /// <summary>
    /// Invoked on the main thread when the application gets paused. Can be used to pause
    /// connections or release resources.
    /// </summary>
    void OnPause();

    /// <summary>
    /// Invoked on the main thread when the application gets resumed. Can be used to reconnect or
    /// re-acquire resources.
    /// </summary>
    void OnResume();

    /// <summary>
    /// Reads the current state of the controller into the <code>ControllerState</code> object.
    /// Invoked by the main thread when updating a <code>GvrControllerInput</code> instance.
    /// </summary>
    /// <param name="outState">
    /// An out <code>ControllerState</code> to populate with the current state.
    /// </param>
    void ReadState(ControllerState outState);
  }
}
