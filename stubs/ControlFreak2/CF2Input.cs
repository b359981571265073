// Stand-in for the Control Freak 2 input asset: its touch controls are not here, so it hands on to
// UnityEngine.Input.
using UnityEngine;

namespace ControlFreak2
{
    public static class CF2Input
    {
        public static Vector3 mousePosition { get { return Input.mousePosition; } }

        public static bool GetKey(KeyCode key) { return Input.GetKey(key); }
    }
}
