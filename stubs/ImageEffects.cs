// Stand-in for the standard assets' image effects: the bloom is drawn by the renderer, so here it
// only holds its threshold.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects {
    public class BloomOptimized : MonoBehaviour {
        public float threshold = 0.25f;
    }
}
