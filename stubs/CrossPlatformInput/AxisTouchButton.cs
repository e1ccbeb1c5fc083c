// Stand-in for the standard assets' AxisTouchButton: while held, its virtual axis moves toward
// axisValue at responseSpeed; once let go, back to zero at returnToCentreSpeed.
using UnityEngine;
using UnityEngine.EventSystems;

namespace UnityStandardAssets.CrossPlatformInput
{
    public class AxisTouchButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public string axisName = "Horizontal";
        public float axisValue = 1;
        public float responseSpeed = 3;
        public float returnToCentreSpeed = 3;

        CrossPlatformInputManager.VirtualAxis axis;
        bool held, returning;

        void OnEnable()
        {
            axis = CrossPlatformInputManager.VirtualAxisReference(axisName);
            if (axis == null)
            {
                axis = new CrossPlatformInputManager.VirtualAxis(axisName);
                CrossPlatformInputManager.RegisterVirtualAxis(axis);
            }
        }

        /// <summary>
        /// In the standard assets, a press or a release moves the axis by only one MoveTowards
        /// step. This stub moves it every frame while the button is held and while it returns.
        /// </summary>
        void Update()
        {
            if (!held && !returning) return;
            float target = held ? axisValue : 0f;
            axis.Update(Mathf.MoveTowards(axis.GetValue, target, (held ? responseSpeed : returnToCentreSpeed) * Time.deltaTime));
            if (!held && axis.GetValue == 0f) returning = false;
        }

        public void OnPointerDown(PointerEventData data) { held = true; }

        public void OnPointerUp(PointerEventData data)
        {
            held = false;
            returning = true;
        }
    }
}
