// Stand-in for the ShareSDK namespace cn.sharesdk.unity3d (not ShareSDK): src only imports it, so it holds one placeholder type.
namespace cn.sharesdk.unity3d
{
    internal static class ShareSDKPlaceholder
    {
    }
}
