// Stand-in for UnityEngine.Canvas (not Unity): sorting state only, nothing is drawn.
namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public bool overrideSorting { get; set; }
    }
}
