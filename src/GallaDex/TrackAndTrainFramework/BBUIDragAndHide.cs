using UnityEngine;
namespace GallaDex.TrackAndTrainFramework{
/// <summary>
/// A panel that slides out of view by hiddenOffset and back. It stays active while hidden, so
/// GetComponentsInChildren still finds it. Each show or hide tells the GameController object
/// animatedPanelIsOpen or animatedPanelIsClosed with the panel's name.
/// </summary>
public class BBUIDragAndHide : MonoBehaviour {
    public bool isOpen = true;
    public Vector3 hiddenOffset = new Vector3(0, 3000, 0);

    public void gotButtonController() {
        gotButtonControllerF(isOpen);
    }
    /// <summary>
    /// true hides the panel if it is shown, false shows it if it is hidden.
    /// </summary>
    public void gotButtonControllerF(bool wantHide) {
        if (wantHide != isOpen) {
            return;
        }
        isOpen = !wantHide;
        transform.position = wantHide ? transform.position + hiddenOffset : transform.position - hiddenOffset;
        GameObject.FindGameObjectWithTag("GameController").SendMessage(isOpen ? "animatedPanelIsOpen" : "animatedPanelIsClosed", name, SendMessageOptions.DontRequireReceiver);
    }
}
}
