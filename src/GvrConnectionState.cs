using UnityEngine;

/// <summary>
/// Describes connection state of the controller API.
///
/// Corresponds to the native values of gvr_error; should be kept in sync with gvr_error.
/// </summary>
public enum GvrConnectionState {
 Scanning = 1,
 Connecting = 2,
 Connected = 3,
 Error = 4,

 /// <summary>
 /// Zero is the enum default, so an unset value reads Disconnected.
 /// </summary>
 Disconnected = 0,
}
