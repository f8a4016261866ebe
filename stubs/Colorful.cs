// Stand-in for the Colorful image-effect package: the glitch effect is drawn by the renderer, so
// here it is only a behaviour that is switched on and off.
using UnityEngine;

namespace Colorful {
    public class Glitch : MonoBehaviour {
    }
}
