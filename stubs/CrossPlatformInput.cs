// Replacement for Standard Assets' cross-platform input: the axes come from the device, through Input.
namespace UnityStandardAssets.CrossPlatformInput;

public static class CrossPlatformInputManager
{
    public static float GetAxis(string name)
    {
        return UnityEngine.Input.GetAxis(name);
    }
}
