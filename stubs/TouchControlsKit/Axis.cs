// Stand-in for TouchControlsKit.Axis (Touch Controls Kit asset): a joystick axis value in -1..1.
namespace TouchControlsKit
{
    [System.Serializable]
    public class Axis
    {
        public float value;
    }
}
