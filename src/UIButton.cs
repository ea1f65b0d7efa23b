using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Button that reports presses and clicks to the bound listeners with its own GameObject. Taps
/// arrive through the EventSystem pointer interfaces and are ignored while the button is disabled
/// or inactive. The press plays the button sound unless OnBindNotPlayAudio was used.
/// </summary>
public class UIButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
{
    private ButtonEventListener onClick;
    private ButtonEventListener onDown;
    private ButtonEventListener onNotPlayAudio;
    private bool playAudio = true;

    /// <summary>
    /// Adds a click listener; binding the same listener again keeps it once.
    /// </summary>
    public void OnBindEventClick(ButtonEventListener listener)
    {
        onClick -= listener;
        onClick += listener;
    }

    /// <summary>
    /// Adds a press listener, run as soon as the pointer goes down on the button.
    /// </summary>
    public void OnBindEventDown(ButtonEventListener listener)
    {
        onDown -= listener;
        onDown += listener;
    }

    /// <summary>
    /// Turns the button sound off; the listener runs on each click in its place.
    /// </summary>
    public void OnBindNotPlayAudio(ButtonEventListener listener)
    {
        playAudio = false;
        onNotPlayAudio -= listener;
        onNotPlayAudio += listener;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (!isActiveAndEnabled)
        {
            return;
        }
        if (playAudio)
        {
            AudioManager.Instance.PlayAudio(AudioNameDef.BUTTON_AUDIO, false, true, AudioType.Sound);
        }
        if (onDown != null)
        {
            onDown(gameObject);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!isActiveAndEnabled)
        {
            return;
        }
        if (onNotPlayAudio != null)
        {
            onNotPlayAudio(gameObject);
        }
        if (onClick != null)
        {
            onClick(gameObject);
        }
    }
}
