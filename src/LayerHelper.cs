/*
 * Layer utilities. SetLayer applies a layer to a GameObject and, recursively, to every descendant.
 */
using UnityEngine;

public class LayerHelper
{
    public static int CreateInclusiveMask(int layer)
    {
        // Returns every bit set except bit layer. For example, layer 3 gives ~8, which matches all
        // layers but 3.
        return ~(1 << layer);
    }
    public static void SetLayer(GameObject go, int layer)
    {
        go.layer = layer;
        foreach (Transform child in go.transform)
            SetChildLayer(child, layer);
    }

    private static void SetChildLayer(Transform child, int layer)
    {
        child.gameObject.layer = layer;

        foreach (Transform nextChild in child)
            SetChildLayer(nextChild, layer);
    }
}
