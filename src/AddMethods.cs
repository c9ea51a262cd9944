/*
 * On Start, finds the object named __UICanvasCreateSlotRotors and registers its
 * UiCreateController.BtnOpenBIANJITIELU as a click listener on this object's Button.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using UnityEngine.UI;

public class AddMethods : MonoBehaviour
{
    GameObject __UICanvasCreateSlotRotors;
    Button btn;
    void Start()
    {
        __UICanvasCreateSlotRotors = GameObject.Find("__UICanvasCreateSlotRotors");

        btn = GetComponent<Button>();
        btn.onClick.AddListener(__UICanvasCreateSlotRotors.GetComponent<UiCreateController>().BtnOpenBIANJITIELU);

    }

}
