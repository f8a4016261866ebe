// Stand-in for the phone VR SDK, which drives the phone's sensors and screen: fields and empty
// bodies. host/ turns the head for GvrHead while trackRotation is on.
using UnityEngine;

public class GvrHead : MonoBehaviour {
    public bool trackRotation = true;
    public Transform target;
}

public class GvrViewer : MonoBehaviour {
    public void Recenter() {
    }
}

public class StereoController : MonoBehaviour {
}

namespace Gvr.Internal {
    public class ControllerState {
    }
}
