/*
 * Sets and reads the text of the Text component on this GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Label wrapper over the Text on the same GameObject.
/// </summary>
public class UIText : MonoBehaviour
{
    private Text mText;

    private Text Label
    {
        get
        {
            // Looked up on first use and cached; when the GameObject has no Text, one is added, so
            // SetText and GetText never meet a null label.
            if (mText == null)
            {
                mText = GetComponent<Text>();
                if (mText == null)
                {
                    mText = gameObject.AddComponent<Text>();
                }
            }
            return mText;
        }
    }

    public void SetText(string text)
    {
        Label.text = text;
    }

    public string GetText()
    {
        return Label.text;
    }
}
