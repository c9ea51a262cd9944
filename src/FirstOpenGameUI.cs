/*
 * On a scene's first open in SHENHEBAO mode, Start plays an ad, choosing by chance between ObAd
 * and the video ad.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FirstOpenGameUI : MonoBehaviour
{
    [SerializeField] ExternalAndroidController.GameType gameType = ExternalAndroidController.GameType.SHENHEBAO;
    public void Start()
    {
        // GetOnFirstOpenScene runs first and clears the flag even when the type check then fails,
        // so this scene cannot qualify again.
        if (ExternalAndroidController.Inter.GetOnFirstOpenScene(SceneManager.GetActiveScene().buildIndex)//场景第一次运行 
            && ExternalAndroidController.Inter.G_gameType == ExternalAndroidController.GameType.SHENHEBAO)
        {
            if (ExternalAndroidController.Inter.OddsEvent(0.8f))
            {
                ExternalAndroidController.Inter.ObAd();
            }
            else
            {
                ExternalAndroidController.Inter.OBSP();
            }

            Debug.Log("Unity====" + SceneManager.GetActiveScene().name + "：场景下 播放广告");
        }
    }
}
