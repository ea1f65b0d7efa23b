/*
 * Swaps the main texture or fades the _Alpha value of the first SkinnedMeshRenderer on this object
 * or its children, finding that renderer on first use and keeping it for later calls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ModelChangeSkin : MonoBehaviour
{
    private SkinnedMeshRenderer meshRenderer;
    public Texture[] textures;

    public delegate void CallBack();

    protected void Start()
    {

    }

    public void ChangeSkin(int _index)
    {
        if (meshRenderer == null)
        {
            meshRenderer = transform.GetComponentInChildren<SkinnedMeshRenderer>();
        }

        // _index must lie in 0 to textures.Length - 1, or the array access throws.
        meshRenderer.material.mainTexture = textures[_index];
    }

    /// <summary>
    /// 材质透明度改变
    /// </summary>
    public System.Collections.IEnumerator MaterialSetAlpha(CallBack _callBack)
    {
        if (meshRenderer == null)
        {
            meshRenderer = transform.GetComponentInChildren<SkinnedMeshRenderer>();
        }

        float iAlpha = 1.0f;
        while (true)
        {
            // Falls by 0.015 per frame from 1.0, so about 67 frames pass before alpha reaches zero
            // or below and the callback runs once.
            iAlpha -= 0.015f;

            meshRenderer.material.SetFloat("_Alpha", iAlpha);

            if (iAlpha <= 0.0f)
            {
                if (_callBack != null)
                {
                    _callBack();
                }
                break;
            }

            yield return 0;
        }

    }
}
