/*
 * Destroys its GameObject a set number of seconds after Start, then calls an optional callback
 * with that object.
 */
using UnityEngine;
using System.Collections;

public class DestroyMyObject : MonoBehaviour {
    public float m_fDestroyTime;

    public delegate void DestoryCallBack(GameObject _obj);
    public DestoryCallBack destoryCallBack { get; set; }
    /// <summary>
    /// Call this before Start runs, because Start reads m_fDestroyTime when it builds the wait.
    /// </summary>
    public void SetData(float _destoryTime, DestoryCallBack _callBack = null)
    {
        this.m_fDestroyTime = _destoryTime;
        this.destoryCallBack = _callBack;
    }
	void Start () {


        StartCoroutine(DestroyMyObj());
	}

    IEnumerator DestroyMyObj()
    {
        yield return new WaitForSeconds(m_fDestroyTime);

        // Destroy takes effect at the end of the frame, so the callback below still gets a live
        // object.
        Destroy(gameObject);
        if(this.destoryCallBack != null)
        {
            destoryCallBack(gameObject);
        }
    }
	
	// Update is called once per frame
	void Update () {

	}
}
