/*
 * Flashes each skinned mesh found at Start white for 0.12 seconds through the shader colour
 * _AddColor, which Start sets to black.
 */
using UnityEngine;
using System.Collections;

public class RendererHelp : MonoBehaviour
{
    private SkinnedMeshRenderer[] renderers;
    private int rendererCount;
    private bool m_IsSetting;
    protected void Start()
    {
        renderers = transform.GetComponentsInChildren<SkinnedMeshRenderer>();
        rendererCount = renderers.Length;

        for (int i = 0; i < rendererCount; i++)
        {
            renderers[i].material.SetColor("_AddColor", Color.black);
        }
    }

    public void SetCharacterColor(float value)
    {
        // Calls made while a flash is running are ignored rather than restarting it.
        if (!m_IsSetting)
        {
            StartCoroutine(SetMaterialColor());
        }
    }

    IEnumerator SetMaterialColor()
    {
        m_IsSetting = true;
        for (int i = 0; i < rendererCount; i++)
        {
            renderers[i].material.SetColor("_AddColor", Color.white);
        }

        yield return new WaitForSeconds(0.12f);
        // Cleared before the reset loop with no yield in between, so a new flash can start only
        // once the colours are black again.
        m_IsSetting = false;

        for (int i = 0; i < rendererCount; i++)
        {
            renderers[i].material.SetColor("_AddColor", Color.black);
        }
    }

}
