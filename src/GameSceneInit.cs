/*
 * Loading screen: after a one-second wait it starts loading loadSceneName asynchronously and then
 * initializes both singletons, while Update moves the slider toward the load progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameSceneInit : MonoBehaviour
{
    /// <summary>
    /// 加载下一场景
    /// </summary>   
    AsyncOperation async;//异步对象
    [SerializeField] Slider slider;
    float sliderValue;

    public static string loadSceneName = "MainMenu";//默认加载场景
    private void Start()
    {
        StartCoroutine(StartCont());

    }

    IEnumerator StartCont()
    {

        // WaitForSeconds runs on scaled time, so a timeScale left at 0 would stall the wait below.
        Time.timeScale = 1;

        slider.value = 0;
        yield return new WaitForSeconds(1);
        async = SceneManager.LoadSceneAsync(loadSceneName);

        ExternalAndroidController.Inter.Init();
        GameTimeController.Inter.Init();
    }
    private void Update()
    {

        if (async != null)
        {
            sliderValue = async.progress;//记录异步加载进度

        }
        // The slider jumps to progress when progress is ahead, otherwise creeps 0.5 per second;
        // before loading starts it reaches about 0.5 over the one-second wait.
        if (sliderValue > slider.value)
            slider.value = sliderValue;
        else
            slider.value += 0.5f * Time.deltaTime;//记录异步加载进度
    }
    public static void LoadScene(string sceneName)
    {
        // Stores the name that StartCont loads, then opens the Load scene.
        loadSceneName = sceneName;
        SceneManager.LoadScene("Load");
    }
}
