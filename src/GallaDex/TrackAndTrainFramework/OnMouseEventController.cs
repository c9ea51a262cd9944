/*
 * Forwards a mouse press on this object to a receiver by calling SendMessage with functionToCall
 * and this GameObject as the argument. With multiObjectMessage set, every object tagged
 * receiverMessageTag gets the message; otherwise a single receiver gets it, found by tag only when
 * none is assigned. Receivers are resolved once in Start, so tagged objects created later are not
 * reached.
 */
using UnityEngine;
namespace GallaDex.TrackAndTrainFramework{
public class OnMouseEventController : MonoBehaviour {
    public string receiverMessageTag = "GameController";
    [Header("If NULL Will Find Using Tag")]
    public GameObject receiverGameObject;
    public string functionToCall = "gotButtonClick";
    public bool enabledCall = true;
    public bool multiObjectMessage;
    GameObject[] GOList;
    public SendMessageOptions sendMessageOption;

    void Start() {
        if (multiObjectMessage) {
            GOList = GameObject.FindGameObjectsWithTag(receiverMessageTag);
        } else {
            if (!receiverGameObject) {
                receiverGameObject = GameObject.FindGameObjectWithTag(receiverMessageTag);
            }
        }
    }
    void OnMouseDown() {
        // enabledCall can be cleared at runtime to mute clicks without removing the component.
        if (!enabledCall) {
            return;
        }
        if (multiObjectMessage) {
            foreach(GameObject go in GOList) {
                go.SendMessage(functionToCall, gameObject, sendMessageOption);
            }
        } else {
            if (receiverGameObject) {
                receiverGameObject.SendMessage(functionToCall, gameObject, sendMessageOption);
            }
        }
    }
}
}
