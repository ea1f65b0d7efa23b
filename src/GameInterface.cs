/*
 * Persistent MonoBehaviour singleton that drives the scene loop. Awake keeps the first instance
 * across scene loads and sets up GameSceneManager, Update forwards each frame's deltaTime to it,
 * and OnApplicationQuit uninstalls it. Awake also instantiates four UI prefabs from Resources. The
 * class also starts and stops coroutines from MonoCoroutine delegates, keyed by delegate.
 */
using UnityEngine;

public class GameInterface : MonoBehaviour
{
    private static GameInterface mInstance = null;
    public static GameInterface Instance
    {
        get
        {
            return mInstance;
        }
    }

    GameObject giftManager;
    GameObject payment;
    GameObject uiCommunicator;
    GameObject activityOnlineCtl;

    void OnEnable()
    {
    }

    void Awake()
    {

        lock (this)
        {
            // Only the first instance registers and survives scene loads, so
            // GameSceneManager.Setup runs once. Any later copy is destroyed immediately.
            if (null == mInstance)
            {
                mInstance = this;
                SingletonNoMono<GameSceneManager>.Instance.Setup();
                DontDestroyOnLoad(gameObject);
            }
            else
            {
                DestroyImmediate(gameObject);
            }
        }

        // These checks read mInstance's fields, so a duplicate whose first instance already made
        // these objects creates nothing new.
        GameObject giftManager2 = Resources.Load<GameObject>("Prefabs/UI/GiftManager");
        if (mInstance.giftManager == null)
        {
            giftManager = GameObject.Instantiate(giftManager2);
            giftManager.SetActive(true);
            // Strips Unity's "(Clone)" suffix so the object keeps the prefab's name.
            giftManager.name = giftManager.name.Replace("(Clone)", string.Empty);
            GameObject.DontDestroyOnLoad(giftManager);
        }
        GameObject payment2 = Resources.Load<GameObject>("Prefabs/UI/Payment");
        if (mInstance.payment == null)
        {
            payment = GameObject.Instantiate(payment2);
            payment.SetActive(true);
            payment.name = payment.name.Replace("(Clone)", string.Empty);
            GameObject.DontDestroyOnLoad(payment);
        }

        // These two clones are renamed the same way but get no DontDestroyOnLoad call, unlike
        // GiftManager and Payment above.
        GameObject uiCommunicator2 = Resources.Load<GameObject>("Prefabs/UI/UICommunicator");
        if (mInstance.uiCommunicator == null)
        {
            uiCommunicator = GameObject.Instantiate(uiCommunicator2);
            uiCommunicator.SetActive(true);
            uiCommunicator.name = uiCommunicator.name.Replace("(Clone)", string.Empty);
        }

        GameObject activityOnlineCtl2 = Resources.Load<GameObject>("Prefabs/UI/ActivityOnlineCtl");
        if (mInstance.activityOnlineCtl == null)
        {
            activityOnlineCtl = GameObject.Instantiate(activityOnlineCtl2);
            activityOnlineCtl.SetActive(true);
            activityOnlineCtl.name = activityOnlineCtl.name.Replace("(Clone)", string.Empty);
        }
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        SingletonNoMono<GameSceneManager>.Instance.DataUpdate(Time.deltaTime);
    }

    // The coroutine each delegate started, so that StopCoroutine stops that running one.
    System.Collections.Generic.Dictionary<MonoCoroutine, Coroutine> m_Coroutines = new System.Collections.Generic.Dictionary<MonoCoroutine, Coroutine>();

    public void DoCoroutine(MonoCoroutine coroutine, ParamTable table)
    {
        // Starting the same delegate again replaces the stored handle, so the earlier run is no
        // longer tracked here.
        m_Coroutines[coroutine] = StartCoroutine(coroutine(table));
    }
    /// <summary>
    /// Delegate equality (same target and method) finds the entry, and table is not used. A
    /// delegate with no entry is ignored.
    /// </summary>
    public void StopCoroutine(MonoCoroutine coroutine, ParamTable table)
    {
        Coroutine running;
        if (m_Coroutines.TryGetValue(coroutine, out running))
        {
            m_Coroutines.Remove(coroutine);
            StopCoroutine(running);
        }
    }

    void OnApplicationQuit()
    {
        SingletonNoMono<GameSceneManager>.Instance.Uninstall();
    }
}
