/*
 * Handles main-menu clicks: the clicked object's name selects a scene to load or toggles the track
 * editor image.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
namespace GallaDex.TrackAndTrainFramework{
public class MainMenuController : MonoBehaviour {
    public GameObject trackEditorImage;
    void Start() {

    }
    public void gotButtonClick(GameObject _go) {
        switch (_go.name) {
            case "ButtonCreatePlayMode":
                SceneManager.LoadScene("createTrackScenePlayMode");
                break;
            case "ButtonPlayGameChooseTheTrack":
                SceneManager.LoadScene("CreateGameUsingCreatedTrackAndChoice");

                break;
            // This case label ends with a space, so the button's name must include that trailing
            // space to match.
            case "ButtonPlayGameManualSetTheTrack ":
                SceneManager.LoadScene("CreateGameUsingCreatedTrack");
                break;
            case "ButtonViewCreateTrackEditor":
                if (trackEditorImage.activeSelf) {
                    trackEditorImage.SetActive(false);
                } else {
                    trackEditorImage.SetActive(true);
                }
                break;
        }
    }
}
}
