/// <summary>
/// Three button event kinds, plus a listener delegate that receives the target GameObject.
/// </summary>
public enum ButtonEvent {
	CLICK,
	DOWN,
	UP
}

public delegate void ButtonEventListener(UnityEngine.GameObject target);
