/*
 * Builds the UI root from a prefab and manages panels. LoadPanel instantiates a panel prefab under
 * the Canvas, attaches the component whose type name equals the panel name, and records it as
 * hidden. ShowPanel loads a panel on demand, brings it to the front and shows it. Lookup compares
 * each panel's name with the type resolved from the panel name, so class, prefab and object names
 * must match. Init must run first because LoadPanel parents under root.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class UIManager : Singleton<UIManager>
{
    private const string UI_ROOT_PREFAB = "Prefabs/UI/UICamera";
    private const string UI_ROOT = "Canvas";
    private const string UI_PANEL = "Prefabs/UI/{0}";
    
    public Camera camera;
    public Transform root;

    private int sortingOrder;
    private List<AbstractPanel> mPanelList = new List<AbstractPanel>();

    //被系统调用
	public void Init ()
	{
	    // Each missing part of the root prefab throws an exception.
	    var ui = ObjectUtil.CreateGameObject(UI_ROOT_PREFAB);
		if (ui == null)
	    {
	        throw new System.Exception("Can't Find The UI Root Prefab!");
	    }

	    camera = ui.GetComponent<Camera>();
	    if (camera == null)
	    {
	        throw new System.Exception("Can't Find The UI Camera!");
	    }

	    root = ui.transform.Find(UI_ROOT);
	    if (root == null)
	    {
	        throw new System.Exception("Can't Find The UI Root!");
	    }

	    var eventSystem = ui.GetComponentInChildren<EventSystem>();
	    if (eventSystem == null)
	    {
	        throw new System.Exception("Can't Find The Event System!");
	    }
	    // The root's EventSystem becomes the current one, and the root survives scene loads.
	    EventSystem.current = eventSystem;
	    Object.DontDestroyOnLoad(ui);
	}

	public AbstractPanel ShowPanel(string panelName, object data = null)
	{
		AbstractPanel panel = GetPanel(panelName);   
        if (panel == null)
        {
            panel = LoadPanel(panelName);
        }
	    // The counter only grows, so each shown panel gets a higher order than every earlier one;
	    // for example, three calls give 1, 2 and 3.
	    panel.sortingOrder = sortingOrder += 1;
        //设置UI层的层级顶在最前面
	    panel.transform.SetSiblingIndex(sortingOrder);
		
	    panel.SetData(data);
	    // The tween starts only when Show returns true and the panel implements IPanelTween.
	    if (panel.Show())
	    {
	        if (panel is IPanelTween)
	        {
	            panel.StartTween();
	        }	        
	    }

        return panel;
	}

    public void RefreshData(string panelName, params object[] data)
    {
        AbstractPanel panel = GetPanel(panelName);

        if (null != panel)
        {
            panel.RefreshData(data);
        }
    }

	public AbstractPanel HidePanel(string panelName)
	{
		AbstractPanel panel = GetPanel(panelName);
		if(panel != null)
		{
			panel.Hide();
		}
        return panel;
	}

    public AbstractPanel GetPanel(string panelName)
    {
        var type = System.Type.GetType(panelName);
        for (int i = 0; i < mPanelList.Count; i++)
        {
            if (mPanelList[i].name.Equals(type.ToString()))
            {
                return mPanelList[i];
            }
        }
        return null;
    }

    public bool IsShow(string panelName)
    {
        AbstractPanel temp = GetPanel(panelName);
        return temp != null && temp.visible;
    }

	public AbstractPanel LoadPanel(string panelName)
    {
        // Returns null when the panel is already loaded, so callers that need the panel use
        // GetPanel or ShowPanel.
        if (GetPanel(panelName))
        {
            return null;
        }

        var panelPath = string.Format(UI_PANEL, panelName);
        var panelObj = ObjectUtil.CreateGameObject(panelPath, root, Vector3.zero, Quaternion.identity);
        if (panelObj == null)
        {
            throw new System.Exception("Can't Find " + panelName + "'s Skin!");
        }
        panelObj.SetActive(true);

        var classType = System.Type.GetType(panelName);
        if (classType == null)
        {
            throw new System.Exception("Can't Find " + panelName + " Class!");
        }

        AbstractPanel panel = panelObj.GetComponent(classType) as AbstractPanel;
        if (panel == null)
        {
            panel = panelObj.AddComponent(classType) as AbstractPanel; 
        }
        if (panel is ILayerModal) {
            panel.sortingLayerName = "Modal";
        } else if (panel is ILayerTop) {
            panel.sortingLayerName = "Top";
        }
        
        // Loaded panels start hidden, so IsShow returns false until ShowPanel runs.
        panel.visible = false;
        mPanelList.Add(panel);
	    return panel;
	}
}
