// Stand-in for Unity's Standard Assets cross-platform input; the game only names its namespace.
namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager { }
}
