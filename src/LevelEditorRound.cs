/*
 * Component attached to each round object, holding its editable createTime.
 */
using UnityEngine;

public class LevelEditorRound : MonoBehaviour 
{
	public float createTime = 3f;
}
