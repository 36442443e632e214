// Stand-in for the Standard Assets image effect BlurOptimized (namespace UnityStandardAssets.ImageEffects),
// a camera post effect. Nothing is rendered here: the component keeps its setting. Only what BlurBackground uses.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class BlurOptimized : MonoBehaviour
    {
        public float blurSize = 3.0f;
    }
}
