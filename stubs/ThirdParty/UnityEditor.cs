// Stand-in for the namespace UnityEditor (not Unity): src only imports it, so it holds one placeholder type.
namespace UnityEditor
{
    internal static class UnityEditorPlaceholder
    {
    }
}
