// Stand-in for the standard assets' image effects: components that hold their settings; nothing is
// drawn.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class Blur : Behaviour
    {
        public int iterations;
    }

    public class Fisheye : Behaviour
    {
        public float strengthY;
    }

    public class Twirl : Behaviour
    {
        public float angle;
    }
}
