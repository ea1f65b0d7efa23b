/*
 * After normal updates each frame, turns this object to face the player from RoleService whenever
 * a player exists.
 */
using UnityEngine;

public class TestTrans : MonoBehaviour {

    // Use this for initialization
    void Start () {
	    
	}

    void LateUpdate() {
        if(SingletonNoMono<RoleService>.Instance.GetPlayer() != null)
        {
            transform.LookAt(SingletonNoMono<RoleService>.Instance.GetPlayer().transform);
        }
    }
	
}
