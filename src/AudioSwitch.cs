/*
 * Toggles global sound from a button image: each OnOpenAudio call flips isOnAudio, setting
 * AudioListener.volume to 1 or 0 and showing Switch[0] or Switch[1] to match.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioSwitch : MonoBehaviour
{
    public Image ige;//图片
    public AudioListener MainCamera;
    private bool isOnAudio = true;// 全局音量

    //单纯使用代码不方便看出现在的游戏状态，使用图片
    public Sprite[] Switch;


    // Use this for initialization
    public void Start()
    {
        if (!ige)
        {
            // Falls back to the Image on this same object when none is assigned; Switch must hold
            // at least two sprites.
            ige = this.gameObject.GetComponent<Image>();
        }
        ige.sprite = Switch[0];// 开始默认为喇叭状态，使用第一个

    }
    // 开关音量的函数
    public void OnOpenAudio()
    {
        if (!isOnAudio)
        {
            ige.sprite = Switch[0];
            AudioListener.volume = 1;
        }
        else
        {
            ige.sprite = Switch[1];

            AudioListener.volume = 0;
        }


        isOnAudio = !isOnAudio;
    }

}
