using UnityEngine;

/// <summary>
/// Holds the activity characters sent by the Java side (UICommunicator.SetAddcharacters): the
/// whole string and its first five characters, which GiftPanel shows. Kept across scenes.
/// </summary>
public class ActivityOnlineCtl : MonoBehaviour
{
    private static ActivityOnlineCtl s_Instance;

    /// <summary>
    /// The live instance: the one from the ActivityOnlineCtl prefab, else one made on first use.
    /// </summary>
    public static ActivityOnlineCtl instance
    {
        get
        {
            if (s_Instance == null)
            {
                GameObject go = GameObject.Find("ActivityOnlineCtl");
                if (go == null)
                {
                    go = new GameObject("ActivityOnlineCtl");
                }
                s_Instance = go.GetComponent<ActivityOnlineCtl>();
                if (s_Instance == null)
                {
                    s_Instance = go.AddComponent<ActivityOnlineCtl>();
                }
            }
            return s_Instance;
        }
    }

    public string AddChars = string.Empty;
    public string AddCharsFirst = string.Empty;
    public string AddCharsSecond = string.Empty;
    public string AddCharsThird = string.Empty;
    public string AddCharsFourth = string.Empty;
    public string AddCharsFifth = string.Empty;

    void Awake()
    {
        if (s_Instance == null || s_Instance == this)
        {
            s_Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
