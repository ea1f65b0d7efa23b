using UnityEngine;


public delegate void CyMessageDelegate();
/// <summary>
/// Listener signature for MessageCenter.AddListener&lt;T&gt;, as with ShowSystemData and
/// PlayerData.
/// </summary>
public delegate void CyMessageDelegate<T>(T Parameter);
