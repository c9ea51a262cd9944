/*
 * Exit loads the build-settings scene whose index is i, scene 1 by default.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using UnityEngine.UI;

public class ButtonExit : MonoBehaviour
{
    public int i = 1;

    public void Exit()
    {
        SceneManager.LoadScene(i);
    }
}
