/*
 * Applies one sorting order to every Renderer on this object and its children.
 */
using UnityEngine;

public class SetRendererOrder : MonoBehaviour 
{
    private Renderer[] renders;
	protected void Start () 
    {
    }
	
    public void SetSortingOrder(int _sortingOrder)
    {
        // Collected only on the first call, so renderers added later keep their old order.
        if (renders == null)
        {
            renders = transform.GetComponentsInChildren<Renderer>();
        }

        foreach (var renderer in renders)
        {
            renderer.sortingOrder = _sortingOrder;
        }
    }

	protected void Update () 
    {
	
	}
}
