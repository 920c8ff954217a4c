// Stand-in for the on-screen joystick package CnControls: its axes hand on to Input.GetAxis,
// which the host sets.
namespace CnControls
{
    public static class CnInputManager
    {
        public static float GetAxis(string axisName) => UnityEngine.Input.GetAxis(axisName);
    }
}
