// Stand-in for CnControls' input manager: no on-screen controls register here, so an axis reads the
// engine's Input axis.
using UnityEngine;

namespace CnControls
{
    public static class CnInputManager
    {
        public static float GetAxis(string axisName) { return Input.GetAxis(axisName); }
    }
}
