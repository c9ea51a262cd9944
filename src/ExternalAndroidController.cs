/*
 * Bridges the game to the Android activity through JNI and keeps app-wide state in a persistent
 * singleton. Init reads an ad switch value from Java, which decides GameType, fills per-scene
 * first-open flags and starts coroutines that mark the first run and toggle the push ad around
 * MainMenu. Every ad call goes through the shared s_jo, so Init must run before any of them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using System;

// 依赖外部类UI与AndriodController
public class ExternalAndroidController : MonoBehaviour
{
    //单例
    private static ExternalAndroidController inter = null;
    /// <summary>
    /// Creates a GameObject carrying this component on first access and marks it DontDestroyOnLoad,
    /// so the instance and its coroutines persist across scene loads.
    /// </summary>
    public static ExternalAndroidController Inter
    {
        get
        {
            if (inter == null)
            {
                GameObject go = new GameObject();
                go.name = "ExternalAndroidController";
                go.AddComponent<ExternalAndroidController>();
                DontDestroyOnLoad(go);
                inter = go.GetComponent<ExternalAndroidController>();
            }
            return inter;
        }

    }
    // 枚举类型判断游戏内容
    public enum GameType
    {
        Default,
        //送审包
        SHENHEBAO,
        //推广包
        GUANGGAOBAO,
        //黑包
        HEIBAO
    }
    /// <summary>
    /// Static, so all instances share it; AndroidSingle fills it once and every CallStatic here
    /// goes through it.
    /// </summary>
    [HideInInspector] public static AndroidJavaObject s_jo;
    private string CompanyName;
    private string ProductName;
    //游戏类型选择器
    GameType gameType;

    [HideInInspector]
    public GameType G_gameType
    {
        // AdSwitch 0 gives SHENHEBAO and 1 gives GUANGGAOBAO; any other value leaves gameType as
        // last set, Default if never set.
        get
        {
            if (GetAdSwitch == 0)
            {
                gameType = GameType.SHENHEBAO;
            }
            if (GetAdSwitch == 1)
            {
                gameType = GameType.GUANGGAOBAO;
            }
            return gameType;
        }
    }

    // 传回广告包开关值
    int AdSwitch;
    public int SetAdSwitch { set { AdSwitch = value; } }

    public int GetAdSwitch { get { return AdSwitch; } }

    //是否第一次运行
    public bool FirstOpenGame = false;

    //是否首次开启场景
    public List<bool> OnFirstOpenScenes = new List<bool>();
    const string SceneName = "MainMenu";

    //初始化
    public void Init()
    {
        // Must come first because the next call uses s_jo; GameTimeController.Init reads
        // G_gameType, so it relies on this AdSwitch already being set.
        AndroidSingle();

        //传回广告包开关值
        SetAdSwitch = s_jo.CallStatic<int>("AdSwitch", string.Empty);
        Debug.Log("=========AdSwitch:广告内容开关" + AdSwitch);

        //屏幕灯长亮
        Screen.sleepTimeout = -1;
        Debug.Log("Unity====开关值_ AD：" + GetAdSwitch);

        //初始化是否首次进入场景
        for (int i = 0; i < SceneManager.sceneCountInBuildSettings; i++)
        {
            OnFirstOpenScenes.Add(true);
        }

        //第一次运行操作
        StartCoroutine(TestFirstOpen());
        // Stopping by name before starting keeps a repeated Init from running two loops; a
        // coroutine started by string can only be stopped by that string.
        StopCoroutine("NTController");
        StartCoroutine("NTController");
    }


    //第一次操作
    IEnumerator TestFirstOpen()
    {
        // FirstOpenGame stays true until the first frame MainMenu is active, then one second more;
        // each check follows a one-frame wait.
        FirstOpenGame = true;
        for (float i = 0; ;)
        {
            yield return 0;
            if (SceneManager.GetActiveScene().name == SceneName)
            {
                break;
            }
            i += Time.deltaTime;
        }
        yield return new WaitForSeconds(1);

        FirstOpenGame = false;
        Debug.Log(SceneManager.GetActiveScene().name + "===第一次运行完毕===");

    }

    /// <summary>
    /// Polls every 0.2 seconds and acts only on changes: entering MainMenu shows the push ad,
    /// leaving it hides it. isOn starts false, so starting outside MainMenu hides it once and
    /// starting on MainMenu does nothing.
    /// </summary>
    IEnumerator NTController()
    {
        bool isOn = false;
        for (float i = 0; ;)
        {
            if (SceneManager.GetActiveScene().name == SceneName)
            {
                if (isOn)
                {
                    OBNT();
                }
                isOn = false;
            }
            else
            {
                if (!isOn)
                {
                    CLNT();
                }
                isOn = true;
            }

            yield return new WaitForSeconds(0.2f);
            i += Time.deltaTime;
        }
    }
    /// <summary>
    /// 播放广告
    /// </summary>
    public void ObAd()
    {
        // With AdSwitch 0 or 1 one side is true; with any other value the ad plays only if
        // gameType was last set to SHENHEBAO.
        if (GetAdSwitch == 1 || G_gameType == GameType.SHENHEBAO)
        {
            Debug.Log("=========广告内容开启");
            s_jo.CallStatic("PlayAd", "0");
        }

    }

    //视频
    public void OBSP()
    {
        Debug.Log("Unity=======展示视频广告");
        s_jo.CallStatic("showVideoAd");
    }
    //开启内推
    public void OBNT()
    {
        Debug.Log("Unity展示内推");
        s_jo.CallStatic("showPushAd");
    }
    //关闭内推
    public void CLNT()
    {
        Debug.Log("Unity关闭内推");
        s_jo.CallStatic("hidePushAd");
    }

    /// <summary>
    /// 是否今日首次运行
    /// </summary>
    /// <returns></returns>
    public static bool isNewDay()
    {

        // AllDay collects each run date joined by '/'; the first call on a date appends it and
        // returns true, later calls that date return false.
        if (!PlayerPrefs.GetString("AllDay").Contains(System.DateTime.Now.ToLongDateString()))
        {//有新增的时间
            PlayerPrefs.SetString("AllDay", PlayerPrefs.GetString("AllDay") + '/' + DateTime.Now.ToLongDateString());

            return true;
        }
        return false;
    }

    /// <summary>
    /// 判断当前场景是否第一次运行
    /// </summary>
    public bool GetOnFirstOpenScene(int Count)
    {
        // For the active scene the flag is returned as true once and then cleared; for any other
        // index the stored flag is returned unchanged.
        if (Count == SceneManager.GetActiveScene().buildIndex)
        {
            if (OnFirstOpenScenes[Count])
            {
                OnFirstOpenScenes[Count] = false;
                Debug.Log("Unity==场景首次运行");
                return true;

            }
            else
            {
                Debug.Log("Unity==场景场景已经运行");
                return false;
            }

        }
        else
        {
            Debug.Log("Unity==非当前场景，场景编号不匹配");
            return OnFirstOpenScenes[Count];
        }

    }




    /// <summary>
    /// 概率
    /// </summary>
    /// <param name="odds">触发概率，小数</param>
    /// <returns></returns>
    public bool OddsEvent(float odds)
    {
        // Integer Range excludes 11, giving 0 to 10; with odds 0.8 the bound is 8, so 9 of 11
        // draws return true.
        int OddsCount = UnityEngine.Random.Range(0, 11);

        odds *= 10;
        if (odds >= OddsCount)
        {
            return true;
        }
        return false;
    }


    //初始化安卓接口
    public void AndroidSingle()
    {
        // Does the JNI lookup only while s_jo is null, reading UnityPlayer.currentActivity.
        if (s_jo == null)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            s_jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

            if (s_jo == null)
            {
                Debug.LogError("get static object fail***");
                return;
            }
            else
            {
                Debug.Log("jni init finish");
            }
        }
    }
}
