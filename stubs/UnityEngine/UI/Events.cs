// Stand-in for UnityEngine.Events (not Unity): src only imports the namespace; UnityAction keeps it non-empty.
namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
