// Stand-in for UnityEngine.AI (not Unity): src only imports the namespace, so it holds one placeholder type.
namespace UnityEngine.AI
{
    public static class NavMeshPlaceholder
    {
    }
}
