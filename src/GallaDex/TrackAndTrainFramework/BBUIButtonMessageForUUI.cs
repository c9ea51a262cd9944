using UnityEngine;
using UnityEngine.UI;
namespace GallaDex.TrackAndTrainFramework{
/// <summary>
/// The UI twin of OnMouseEventController: a click on this object's Button sends functionToCall,
/// with this object as the argument, to receiverGameObject, or to the object tagged
/// receiverMessageTag when that is null. Nothing is sent while this component is disabled.
/// </summary>
public class BBUIButtonMessageForUUI : MonoBehaviour {
    public string receiverMessageTag = "GameController";
    [Header("If NULL Will Find Using Tag")]
    public GameObject receiverGameObject;
    public string functionToCall = "gotButtonClick";
    public SendMessageOptions sendMessageOption;

    void Awake() {
        GetComponent<Button>().onClick.AddListener(gotClick);
    }
    void gotClick() {
        if (!enabled) {
            return;
        }
        GameObject receiver = receiverGameObject ? receiverGameObject : GameObject.FindGameObjectWithTag(receiverMessageTag);
        if (receiver) {
            receiver.SendMessage(functionToCall, gameObject, sendMessageOption);
        }
    }
}
}
