/*
 * Persistent singleton counting game time in the static time field, which grows by scaled
 * deltaTime each frame. Init can start a loop that shows a video ad every 60 seconds;
 * EveryAdTime30s is a similar loop calling ObAd every 30 seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
//计时器
public class GameTimeController : MonoBehaviour
{

    //计时器
    static double time = 0;
    public static double _Time { get { return time; } }

    //单例
    static GameTimeController inter;
    /// <summary>
    /// Same lazy creation as ExternalAndroidController.Inter: built on first access and kept across
    /// scene loads.
    /// </summary>
    public static GameTimeController Inter
    {
        get
        {
            if (inter == null)
            {
                GameObject go = new GameObject();
                go.name = "GameTimeController";
                go.AddComponent<GameTimeController>();
                DontDestroyOnLoad(go);
                inter = go.GetComponent<GameTimeController>();
            }
            return inter;
        }

    }

    //初始化
    public void Init()
    {
        // Each call resets time and, for GUANGGAOBAO, restarts the one EveryVideoByTime.
        time = 0;
        StopCoroutine("EveryVideoByTime");
        // Reads G_gameType, so ExternalAndroidController.Init must already have set AdSwitch.
        if (ExternalAndroidController.Inter.G_gameType == ExternalAndroidController.GameType.GUANGGAOBAO)
        {
            StartCoroutine("EveryVideoByTime");
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.L))
        {
            Debug.Log("运行时间：" + time);
        }
        // Scaled time, so the count pauses while timeScale is 0; pressing L logs the current
        // value.
        time += Time.deltaTime;
    }

    //每30秒播放一次广告
    public IEnumerator EveryAdTime30s()
    {
        for (float i = 0; ;)
        {
            yield return null;
            if (i >= 30)
            {
                i = 0;
                ExternalAndroidController.Inter.ObAd();
            }
            i += Time.deltaTime;
        }
    }
    //每1分钟
    public IEnumerator EveryVideoByTime()
    {
        for (float i = 0; ;)
        {
            yield return null;
            // The counter is checked after each frame yield and before adding deltaTime, so the
            // video shows on the frame after 60 seconds have built up.
            if (i >= 60)
            {
                ExternalAndroidController.Inter.OBSP();
                i = 0;
            }
            i += Time.deltaTime;
        }
    }
}
