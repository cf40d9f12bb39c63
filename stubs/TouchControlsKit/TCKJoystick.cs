// Stand-in for TouchControlsKit.TCKJoystick (Touch Controls Kit asset): an on-screen joystick whose
// horizontal axis the host's drag command holds.
using UnityEngine;

namespace TouchControlsKit
{
    public class TCKJoystick : MonoBehaviour
    {
        public Axis axisX = new Axis();
    }
}
