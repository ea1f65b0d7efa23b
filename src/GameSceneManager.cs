using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class GameSceneManager : SingletonNoMono<GameSceneManager>
{
    AbsScene m_CurScene;
    string mySceneName;

    Dictionary<string, AbsScene> m_SceneDic = new Dictionary<string, AbsScene>();

    private static AndroidJavaClass javaClass = null;

    public void Setup()
    {
        //首先加载DataBase
        DataReader.LoadAllDataBase();

        //加载界面管理器
        Singleton<UIManager>.Instance.Init();

        LoadNextScene("Main");
    
	}

    //进入活动场景
    private void EnterScene()
    {
        if(m_CurScene != null)
        {
            m_CurScene.Setup();
        }
        else
        {
            Debug.LogError("current scene is null");
        }
    }


	
    /// <summary>
    /// 刷新所有数据,在Game类中统一调用
    /// </summary>
    /// <param name="deltaTime"></param>
    public void DataUpdate(float deltaTime)
    {
        if (m_CurScene != null)
        {
            m_CurScene.DataUpdate(Time.deltaTime);
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ExitGame();
        }

        SingletonNoMono<EffectManager>.Instance.DataUpdate(deltaTime);	
        DelayUtil.Instance.DataUpdate(deltaTime);
    }


    /// <summary>
    /// 加载下一个场景
    /// </summary>
    /// <param name="sceneName">下一个场景名称</param>
    public void LoadNextScene(string sceneName)
    {
        
        if (m_CurScene != null)
        {
            m_CurScene.Uninstall();
        }

        if (!m_SceneDic.ContainsKey(sceneName))
        {
            switch (sceneName)
            {
                case "Main":

                    mySceneName = "Main";
                    m_CurScene = new MainScene(sceneName);
                    break;
                case "Game2":

                    mySceneName = "Game2";
                    m_CurScene = new GameScene(sceneName);
                    break;
            }
            m_SceneDic.Add(sceneName, m_CurScene);

        }

		m_CurScene = m_SceneDic[sceneName];
		mySceneName = sceneName;
	
		Singleton<UIManager>.Instance.ShowPanel("LoadingPanel");

     	GameInterface.Instance.StartCoroutine(DoLoadAsynceScene());
		
    }

    public IEnumerator DoLoadAsynceScene()
    {
        //强迫渲染一帧
        yield return new WaitForEndOfFrame();

        //卸载场景 
        System.GC.Collect(); 
        yield return new WaitForEndOfFrame();

        //加载场景，最后一帧开始加载
		
        AsyncOperation asyn = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(m_CurScene.GetSceneName());
        asyn.allowSceneActivation = false;

        //派发加载消息
        int displayShow = 0;

		while(displayShow < 10)
		{
			displayShow = Mathf.Clamp(displayShow + 1, 0, 10);
            SingletonNoMono<MessageCenter>.Instance.Run<float>("Loading_Percent_Evt", displayShow);

			yield return new WaitForEndOfFrame();
		}

        if(m_CurScene.GetSceneName() == "Main")
        {
            Singleton<UIManager>.Instance.LoadPanel("ShopPanel");
            Singleton<UIManager>.Instance.LoadPanel("GiftPanel");
            Singleton<UIManager>.Instance.LoadPanel("PassSelectPanel");
            Singleton<UIManager>.Instance.LoadPanel("RoleInfoPanel");
            Singleton<UIManager>.Instance.LoadPanel("BeginPanel");
            Singleton<UIManager>.Instance.LoadPanel("CJTipsPanel");
        }

        while (asyn.progress < 0.9f)
        {
            displayShow = Mathf.Clamp(displayShow + 1, 0, 50);
            SingletonNoMono<MessageCenter>.Instance.Run<float>("Loading_Percent_Evt", displayShow);

            yield return new WaitForEndOfFrame();
        }


        asyn.allowSceneActivation = true;

        if(m_CurScene.GetSceneName() == "Main")
        {
            Singleton<UIManager>.Instance.LoadPanel("RolePanel");
            Singleton<UIManager>.Instance.LoadPanel("SettingPanel");
            Singleton<UIManager>.Instance.LoadPanel("SignPanel");
            Singleton<UIManager>.Instance.LoadPanel("ChallengePanel");
            Singleton<UIManager>.Instance.LoadPanel("TreasurePanel");
        }

        while(displayShow < 100)
        {
            displayShow = Mathf.Clamp(displayShow + 1, 0, 100);
            SingletonNoMono<MessageCenter>.Instance.Run<float>("Loading_Percent_Evt", displayShow);

            yield return new WaitForEndOfFrame();
        }

        //进入活动场景
        yield return new WaitForEndOfFrame();

        GameInterface.Instance.StopCoroutine(DoLoadAsynceScene());
        Singleton<UIManager>.Instance.HidePanel("LoadingPanel");
		
        AudioManager.Instance.ClearAllAudio();
        MonsterAudioManger.Instance.ClearAllAudio();
        EnterScene();
    }

    public void Uninstall()
    {
        foreach (KeyValuePair<string, AbsScene> item in m_SceneDic)
        {
            item.Value.Uninstall();
        }
        m_SceneDic.Clear();
    }
    
    public void TimeStop()
    {
        Time.timeScale = 0;
    }

    public void TimeResume()
    {
        Time.timeScale = 1;
    }

    private void ExitGame()
    {
        AndroidCaller.Instance.QuitGame();
    }

    public static bool IsAndroid()
    {
#if UNITY_ANDROID && !UNITY_EDITOR
        return true;
#else
        return false;
#endif
    }

    public bool IsGame()
    {
        if (mySceneName == "Game2")
        {
            return true;
        }
        return false;
    }
}
