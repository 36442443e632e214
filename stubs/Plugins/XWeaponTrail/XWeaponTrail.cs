// Stand-in for X-WeaponTrail (namespace Xft), a trail renderer component. Nothing is drawn here:
// the component only keeps whether its trail is on. Only the members the game calls (MatchLine).
using UnityEngine;

namespace Xft
{
    public class XWeaponTrail : MonoBehaviour
    {
        internal bool activated;

        public void Activate()
        {
            activated = true;
        }

        public void Deactivate()
        {
            activated = false;
        }
    }
}
