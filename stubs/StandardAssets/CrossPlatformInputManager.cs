// Stand-in for Unity Standard Assets' CrossPlatformInputManager: reads the axes the host set on the engine stand-in's Input.
namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static float GetAxis(string name)
        {
            return UnityEngine.Input.AxisValue(name);
        }
    }
}
