// A stand-in for the Standard Assets' CrossPlatformInputManager: on a desktop it reads Input's axes.
namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static float GetAxis(string name) => UnityEngine.Input.GetAxis(name);
    }
}
