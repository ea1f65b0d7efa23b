// Stand-in for UnityEngine.Events (not Unity): src only imports the namespace; UnityAction keeps it non-empty.
namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}
