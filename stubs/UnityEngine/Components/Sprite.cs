// Stand-in for UnityEngine.Sprite (not Unity): a blank placeholder asset with only a name.
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
    }
}
