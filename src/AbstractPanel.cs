using UnityEngine;

/// <summary>
/// Base of every panel that UIManager loads by class name. A hidden panel's GameObject is
/// inactive, so its Update and coroutines stop and its children's OnEnable runs again on each
/// show. UIManager calls SetData before Show on every ShowPanel.
/// </summary>
public abstract class AbstractPanel : UIBase
{
    /// <summary>
    /// The panel's own canvas; it carries the order and layer UIManager gives the panel.
    /// </summary>
    protected Canvas mCanvas;

    protected override void OnInit()
    {
        base.OnInit();
        mCanvas = GetComponent<Canvas>();
        if (mCanvas == null)
        {
            mCanvas = gameObject.AddComponent<Canvas>();
        }
        // A canvas nested under the UI root only uses its own order when it overrides sorting.
        mCanvas.overrideSorting = true;
    }

    public bool visible
    {
        get { return gameObject.activeSelf; }
        set { gameObject.SetActive(value); }
    }

    public int sortingOrder
    {
        get { return mCanvas.sortingOrder; }
        set { mCanvas.sortingOrder = value; }
    }

    public string sortingLayerName
    {
        get { return mCanvas.sortingLayerName; }
        set { mCanvas.sortingLayerName = value; }
    }

    /// <summary>
    /// Makes the panel visible and runs OnShow. Returns false, and runs nothing, when the panel
    /// was already visible; hiding it first makes the next Show run OnShow again.
    /// </summary>
    public bool Show()
    {
        if (visible)
        {
            return false;
        }
        visible = true;
        OnShow();
        return true;
    }

    /// <summary>
    /// Hides the panel and runs OnHide; a panel that is already hidden is left as it is.
    /// </summary>
    public virtual void Hide()
    {
        if (!visible)
        {
            return;
        }
        visible = false;
        OnHide();
    }

    protected virtual void OnShow()
    {
    }

    protected virtual void OnHide()
    {
    }

    public virtual void SetData(object data = null)
    {
    }

    public virtual void RefreshData(params object[] data)
    {
    }

    /// <summary>
    /// Plays every tween of the panel from its start.
    /// </summary>
    public void StartTween()
    {
        foreach (UGUI.UITweenerBase tween in GetComponentsInChildren<UGUI.UITweenerBase>())
        {
            tween.ResetToBeginning();
            tween.PlayForward();
        }
    }
}
