// Stand-in for the namespace Framework.AssetBundleManager (not that framework): src only imports it, so it holds one placeholder type.
namespace Framework.AssetBundleManager
{
    internal static class AssetBundleManagerPlaceholder
    {
    }
}
