/*
 * Runs a train demo scene where the player picks a track from a list, then builds and drives it.
 * Awake caches the HUD texts, the four wagon icons and the 140 station-panel indicator sprites,
 * then fills the choice list with one entry per track in tracksDataContainer. Click handlers take
 * the clicked GameObject and switch on its name. A track click sets activeTrackToPlay, swaps
 * canvases and runs StartGame, which packs the settings into a StartGameDataContainer, waits for
 * CreatedRoadsAPI.startGame and receives the train arrays from activateTrains. activeCamera
 * indexes both playerVehicles and playerVehiclesData, so the two arrays must stay in the same
 * order.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.SceneManagement;
namespace GallaDex.TrackAndTrainFramework{
public class DemoGameControllerWithChoice : MonoBehaviour {
    public bool removeRailBolts = true;
    public bool removeTilesBasement;
    public bool removeTrackContainerTiles;
    public bool useCameraOnlyCameraOnTrain;
    public GameObject ToPlayTrackDataItemPrefab;
    public BBTracksContainerScriptable tracksDataContainer;
    public GameObject MainCameraTrainPrefab;
    public GameObject CameraStationPanel;
    public GameObject CompleteRealBaseTrack;
    public GameObject baseStationController;
    [HideInInspector]
    public SmoothFollow smoothFollowOnCamera;
    public GameObject CanvasTrackChoice;
    public GameObject GameCanvas;
    /// <summary>
    /// Index of the followed train in playerVehicles and playerVehiclesData; changeCamera cycles it
    /// and the HUD, horn and wagon icons read it.
    /// </summary>
    int activeCamera = 0;
    public bool updateStationPanel;
    [HideInInspector]
    public List < string > tracksList = new List < string >();
    [Header("x=distance y=height z=rotDamping w=heightDamp")]
    public Vector4 m_playerTrainLocomotorCameraSettings = new Vector4(40,15,3,3);
    /// <summary>
    /// Both lists are filled in tile order, so a list index equals the tile number 0..139 named in
    /// block ids.
    /// </summary>
    List < SpriteRenderer > listOfTrainIndicatorOnStationPanel = new List < SpriteRenderer >();
    List < SpriteRenderer > listOfSwitchIndicatorOnStationPanel = new List < SpriteRenderer >();
    public List < CommonStaticData.RotateRailSwitchData > listOfRotateSwitchController = new List < CommonStaticData.RotateRailSwitchData >();
    [HideInInspector]
    public List < DataOnTrainBlock > listOfOneTwoController = new List < DataOnTrainBlock >();
    CreatedRoadsAPI.PlayerVehiclesData[] playerVehiclesData;
    [HideInInspector]
    public GameObject[] playerVehicles;
    /// <summary>
    /// Awake expects children "base(0)" to "base(139)" under baseStationController.
    /// </summary>
    const int numberOfTilesOnStationPanel = 140;
    public float powerPoleYScale = 1;
    List < string > trackData;
    //runtime
    Text TextTrainSpeed;
    Text TextTrainName;
    GameObject ImageWagonOnCanvas_0;
    GameObject ImageWagonOnCanvas_1;
    GameObject ImageWagonOnCanvas_2;
    GameObject ImageWagonOnCanvas_3;
    /// <summary>
    /// gotLoadAssetButtonClick sets this to 20 when the start toggle is on; otherwise the inspector
    /// value is passed to startGame.
    /// </summary>
    public float trainSpeedAtStart;
    List < GameObject > trackPartsList = new List < GameObject >();
    public GameObject GameOverPanel;
    public bool useCheckForGameOver;
    /// <summary>
    /// A value of 0 means no slider has set it yet, and changeCamera then falls back to
    /// m_playerTrainLocomotorCameraSettings.
    /// </summary>
    float newCameraDistance;
    float newCameraHeight;
    /// <summary>
    /// The index text after '_' in the followed train's name; gotTrainChangeRailBlock compares
    /// against it to colour that train red.
    /// </summary>
    string currentCameraIsOnTrainIdx = string.Empty;
    GameObject currentActiveLocomotor;
    void Awake() {
        // GameObject.Find only sees active objects, so each wagon image must be active at Awake;
        // it is hidden right after being cached.
        GameObject image0 = GameObject.Find("ImageWagonOnCanvas_0");
        if (image0 != null) {
            ImageWagonOnCanvas_0 = image0;
        }
        ImageWagonOnCanvas_0.SetActive(false);
        GameObject image1 = GameObject.Find("ImageWagonOnCanvas_1");
        if (image1 != null) {
            ImageWagonOnCanvas_1 = image1;
        }
        ImageWagonOnCanvas_1.SetActive(false);
        GameObject image2 = GameObject.Find("ImageWagonOnCanvas_2");
        if (image2 != null) {
            ImageWagonOnCanvas_2 = image2;
        }
        ImageWagonOnCanvas_2.SetActive(false);
        GameObject image3 = GameObject.Find("ImageWagonOnCanvas_3");
        if (image3 != null) {
            ImageWagonOnCanvas_3 = image3;
        }
        ImageWagonOnCanvas_3.SetActive(false);

        GameObject txt = GameObject.Find("TextTrainSpeed");
        if (txt != null) {
            TextTrainSpeed = txt.GetComponent < Text > ();
        }
        GameObject txtTrainName = GameObject.Find("TextTrainName");
        if (txtTrainName != null) {
            TextTrainName = txtTrainName.GetComponent < Text > ();
        }
        for (int i = 0; i < numberOfTilesOnStationPanel; i++) {
            // Each tile needs a "New Sprite" child for the train indicator and a "New Sprite (1)"
            // child for the switch indicator.
            listOfTrainIndicatorOnStationPanel.Add(baseStationController.transform.Find("base(" + i.ToString() + ")").Find("New Sprite").GetComponent < SpriteRenderer > ());
            listOfSwitchIndicatorOnStationPanel.Add(baseStationController.transform.Find("base(" + i.ToString() + ")").Find("New Sprite (1)").GetComponent < SpriteRenderer > ());
        }
        // Names keep container order, so tracksList[i] matches tracksDataList[i];
        // popolateCreatedAssets relies on this for thumbnails.
        for (int i = 0; i < tracksDataContainer.tracksDataList.Length; i++) {
            tracksList.Add(tracksDataContainer.tracksDataList[i].trackname);
        }
        popolateCreatedAssets();
    }
    void Update() {
        if (GameCanvas.activeSelf) {
            if (playerVehiclesData != null) {
                // The shown speed is the spline walker speed times 4, so a speed of 5 shows "20".
                // This only runs once StartGame has filled playerVehiclesData.
                TextTrainSpeed.text = (playerVehiclesData[activeCamera]._splineWalker.speed * 4).ToString();
                TextTrainName.text = playerVehiclesData[activeCamera].locomotorName;
            }

        }
    }
    /// <summary>
    /// Receives the clicked object; its name selects the action. The horn plays on the train at
    /// activeCamera.
    /// </summary>
    void gotButtonClick(GameObject _go) {
        switch (_go.name) {
            case "ButtonStationPanel":
                if (CameraStationPanel.activeSelf) {
                    CameraStationPanel.SetActive(false);
                } else {
                    CameraStationPanel.SetActive(true);
                }
                break;
            case "ButtonChangeCamera":
                changeCamera();
                break;
            case "ButtonMainmenu":
                SceneManager.LoadScene("MainMenu");
                break;
            case "ButtonCameraOnBoard":
                gotCameraOnBoard();
                break;
            case "ButtonPlayHorn":
                playerVehiclesData[activeCamera]._splineWalker.soundController.playHorn();
                break;

        }
    }
    /// <summary>
    /// Acts on the locomotive set by StartGame, changeCamera or gotTrainChangeRailBlock; it does
    /// nothing until one is set.
    /// </summary>
    void gotClickOnTrainSpeed(GameObject _go) {
        switch (_go.name) {
            case "TrainSpeedDown":
                if (currentActiveLocomotor) {
                    currentActiveLocomotor.GetComponent < SplineWalker > ().changeSpeedController(false);
                }
                break;
            case "TrainSpeedUp":
                if (currentActiveLocomotor) {
                    currentActiveLocomotor.GetComponent < SplineWalker > ().changeSpeedController(true);
                }
                break;
        }
    }
    void gotLoadAssetButtonClick(GameObject _go) {
        if (ExternalAndroidController.Inter.G_gameType == ExternalAndroidController.GameType.GUANGGAOBAO) {
            
        }

        // The clicked button was renamed to its track name, so matching the name selects the
        // index. If several tracks share a name, the last one wins; if none matches, the previous
        // index stays.
        for (int i = 0; i < tracksDataContainer.tracksDataList.Length; i++) {
            if (tracksDataContainer.tracksDataList[i].trackname == _go.name) {
                tracksDataContainer.activeTrackToPlay = i;
            }
        }
        GameObject toggle = GameObject.Find("ToggleMoveTrainAtStart");
        if (toggle != null) {
            if (toggle.GetComponent < Toggle > ().isOn) {
                // The value only rises when the toggle is on; an inactive toggle is not found and
                // leaves the value unchanged.
                trainSpeedAtStart = 20;
            }
        }
        baseStationController.SetActive(true);
        CanvasTrackChoice.SetActive(false);
        GameCanvas.SetActive(true);
        if (useCameraOnlyCameraOnTrain) {
            // Find must reach these controls while they are still active in the scene.
            GameObject.Find("ButtonCameraOnBoard").SetActive(false);
            GameObject.Find("SliderCameraDistance").SetActive(false);
            GameObject.Find("SliderCameraHeight").SetActive(false);
        }
        StartCoroutine(StartGame());
    }
    IEnumerator StartGame() {
        if (useCheckForGameOver) {
            // The first game-over check runs 20 seconds after start and then every 20 seconds.
            InvokeRepeating("checkForGameOver", 20, 20);
        }
        trackData = tracksDataContainer.tracksDataList[tracksDataContainer.activeTrackToPlay].TracksData;
        CreatedRoadsAPI.StartGameDataContainer completeDataContainer = new CreatedRoadsAPI.StartGameDataContainer();
        completeDataContainer.baseStationController = baseStationController;
        completeDataContainer.CompleteRealBaseTrack = CompleteRealBaseTrack;
        completeDataContainer.listOfOneTwoController = listOfOneTwoController;
        completeDataContainer.listOfRotateSwitchController = listOfRotateSwitchController;
        completeDataContainer.listOfSwitchIndicatorOnStationPanel = listOfSwitchIndicatorOnStationPanel;
        completeDataContainer.listOfTrainIndicatorOnStationPanel = listOfTrainIndicatorOnStationPanel;
        completeDataContainer.MainCameraTrainPrefab = MainCameraTrainPrefab;
        // Car camera settings are zeroed; only the locomotor settings apply in this scene.
        completeDataContainer.m_playerCarCameraSettings = Vector4.zero;
        completeDataContainer.m_playerTrainLocomotorCameraSettings = m_playerTrainLocomotorCameraSettings;
        completeDataContainer.numberOfTilesOnStationPanel = numberOfTilesOnStationPanel;
        completeDataContainer.powerPoleYScale = powerPoleYScale;
        completeDataContainer.removeRailBolts = removeRailBolts;
        completeDataContainer.removeTilesBasement = removeTilesBasement;
        completeDataContainer.removeTrackContainerTiles = removeTrackContainerTiles;
        completeDataContainer.smoothFollowOnCamera = smoothFollowOnCamera;
        completeDataContainer.trackData = trackData;
        completeDataContainer.trackPartsList = trackPartsList;
        completeDataContainer.trainSpeedAtStart = trainSpeedAtStart;
        // The whole build coroutine must finish before activateTrains reads the created trains.
        yield return StartCoroutine(CreatedRoadsAPI.startGame(completeDataContainer));
        // Fills smoothFollowOnCamera, playerVehicles, playerVehiclesData, currentActiveLocomotor
        // and currentCameraIsOnTrainIdx, which Update and every handler depend on.
        CreatedRoadsAPI.activateTrains(completeDataContainer.smoothFollowOnCamera, out smoothFollowOnCamera, out playerVehicles, out playerVehiclesData, out currentActiveLocomotor, out currentCameraIsOnTrainIdx, updateStationPanel);
        yield return new WaitForEndOfFrame();
        GameCanvas.SetActive(true);
        // gotCameraOnBoard toggles, so the starting view is the opposite of the on-board camera
        // state that train 0 has after activation.
        gotCameraOnBoard();
    }

    /// <summary>
    /// With no tracks it shows a single "no data" item loaded from Resources. Otherwise each item
    /// gets the track name, a thumbnail decoded from that track's bytes, and a play button renamed
    /// to the track name so gotLoadAssetButtonClick can match it.
    /// </summary>
    void popolateCreatedAssets() {
        if (tracksList.Count > 0) {
            GameObject _prefabButton = ToPlayTrackDataItemPrefab;
            GameObject contentToPopolate = GameObject.Find("ContentCreatedassetDataRoot");
            for (int i = 0; i < tracksList.Count; i++) {
                GameObject spawnedPrefab = Instantiate(_prefabButton);
                spawnedPrefab.transform.SetParent(contentToPopolate.transform, false);
                spawnedPrefab.transform.Find("TextAssetName").GetComponent < Text > ().text = tracksList[i];
                // LoadImage replaces the 4x4 size with the decoded image's own size.
                Texture2D gridPicture = new Texture2D(4, 4);
                gridPicture.LoadImage(tracksDataContainer.tracksDataList[i].bytes);
                spawnedPrefab.transform.Find("ImageTrackType").GetComponent < RawImage > ().texture = gridPicture;
                spawnedPrefab.transform.Find("ButtonPlayTrack").GetComponent < Button > ().gameObject.name = tracksList[i];
            }
        } else {
            // A null sprite leaves the placeholder image empty.
            Sprite myNewSprite = null;
            GameObject _prefabButton = Resources.Load("CreatedAssetsItemNodata") as GameObject;
            GameObject contentToPopolate = GameObject.Find("ContentCreatedassetDataRoot");
            GameObject spawnedPrefab = Instantiate(_prefabButton);
            spawnedPrefab.transform.SetParent(contentToPopolate.transform, false);
            spawnedPrefab.transform.Find("ImageTrackType").GetComponent < Image > ().sprite = myNewSprite;
        }
    }
    /// <summary>
    /// Shows the first N of the four wagon icons for N wagons; for example, 2 wagons shows icons 0
    /// and 1. Counts outside 0 to 4 leave the icons as they are.
    /// </summary>
    void setWagonsView(int activeCam) {
        switch (playerVehiclesData[activeCam].wagonsNumber) {
            case 0:
                ImageWagonOnCanvas_0.SetActive(false);
                ImageWagonOnCanvas_1.SetActive(false);
                ImageWagonOnCanvas_2.SetActive(false);
                ImageWagonOnCanvas_3.SetActive(false);
                break;
            case 1:
                ImageWagonOnCanvas_0.SetActive(true);
                ImageWagonOnCanvas_1.SetActive(false);
                ImageWagonOnCanvas_2.SetActive(false);
                ImageWagonOnCanvas_3.SetActive(false);
                break;
            case 2:
                ImageWagonOnCanvas_0.SetActive(true);
                ImageWagonOnCanvas_1.SetActive(true);
                ImageWagonOnCanvas_2.SetActive(false);
                ImageWagonOnCanvas_3.SetActive(false);
                break;
            case 3:
                ImageWagonOnCanvas_0.SetActive(true);
                ImageWagonOnCanvas_1.SetActive(true);
                ImageWagonOnCanvas_2.SetActive(true);
                ImageWagonOnCanvas_3.SetActive(false);
                break;
            case 4:
                ImageWagonOnCanvas_0.SetActive(true);
                ImageWagonOnCanvas_1.SetActive(true);
                ImageWagonOnCanvas_2.SetActive(true);
                ImageWagonOnCanvas_3.SetActive(true);
                break;
        }
    }
    /// <summary>
    /// Switches between the on-board camera and the follow camera so that exactly one of them is
    /// on.
    /// </summary>
    void gotCameraOnBoard() {
        if (playerVehicles[activeCamera].GetComponent < SplineWalker > ().cameraOnBoard.activeSelf) {
            playerVehicles[activeCamera].GetComponent < SplineWalker > ().cameraOnBoard.SetActive(false);
            smoothFollowOnCamera.gameObject.GetComponent < Camera > ().enabled = true;
        } else {
            playerVehicles[activeCamera].GetComponent < SplineWalker > ().cameraOnBoard.SetActive(true);
            smoothFollowOnCamera.gameObject.GetComponent < Camera > ().enabled = false;
        }
    }
    /// <summary>
    /// Forces the on-board view whatever the current state.
    /// </summary>
    void gotCameraOnBoardOnTunnel() {
        playerVehicles[activeCamera].GetComponent < SplineWalker > ().cameraOnBoard.SetActive(true);
        smoothFollowOnCamera.gameObject.GetComponent < Camera > ().enabled = false;
    }

    /// <summary>
    /// Moves to the next train and wraps around; with 3 trains, activeCamera 2 becomes 0. If the
    /// seat view was on, it carries over to the new train.
    /// </summary>
    void changeCamera() {
        bool wasSeatViewOn = playerVehiclesData[activeCamera]._splineWalker.cameraOnBoard.activeSelf;
        playerVehiclesData[activeCamera]._splineWalker.cameraOnBoard.SetActive(false);
        if (playerVehicles.Length > 0) {

        } else {
            return;
        }
        if (activeCamera == playerVehicles.Length - 1) {
            activeCamera = 0;
        } else {
            activeCamera = activeCamera + 1;
        }
        if (wasSeatViewOn) {
            playerVehiclesData[activeCamera]._splineWalker.cameraOnBoard.SetActive(true);
        }
        setWagonsView(activeCamera);
        smoothFollowOnCamera.target = playerVehicles[activeCamera].transform;
        currentActiveLocomotor = playerVehicles[activeCamera];
        // Slider values, once set, persist across train changes.
        if (newCameraDistance == 0) {
            newCameraDistance = m_playerTrainLocomotorCameraSettings.x;
        }
        if (newCameraHeight == 0) {
            newCameraHeight = m_playerTrainLocomotorCameraSettings.y;
        }
        // The train object's name must contain '_' with its index after it, for example "loco_2"
        // gives "2". Otherwise splitted[1] throws.
        string[] splitted = playerVehicles[activeCamera].transform.name.Split(new char[] {
            '_'
        });
        // currentCameraIsOnTrainIdx is updated here so the next panel update colours the new train
        // red.
        currentCameraIsOnTrainIdx = splitted[1];
        smoothFollowOnCamera.distance = newCameraDistance;
        smoothFollowOnCamera.height = newCameraHeight;
        smoothFollowOnCamera.rotationDamping = m_playerTrainLocomotorCameraSettings.z;
        smoothFollowOnCamera.heightDamping = m_playerTrainLocomotorCameraSettings.w;
    }
    /// <summary>
    /// blockId has the form "trainName#tileIndex"; for example, "loco_1#37" clears that train's
    /// previous tile and lights tile 37. This does nothing while the panel is hidden, so indicators
    /// catch up only on the next block change after the panel reopens.
    /// </summary>
    void gotTrainChangeRailBlock(string blockId) {
        if (!CameraStationPanel.activeSelf) {
            return;
        }
        string[] blocchi = blockId.Split(new char[] {
            '#'
        });
        string trainId = blocchi[0];
        int idx = int.Parse(blocchi[1]);
        for (int i = 0; i < playerVehiclesData.Length; i++) {
            if (playerVehiclesData[i].locomotorName == trainId) {
                // previousPos -1 means no tile has been lit for this train yet.
                if (playerVehiclesData[i].previousPos == -1) {

                } else {
                    listOfTrainIndicatorOnStationPanel[playerVehiclesData[i].previousPos].enabled = false;
                }
                playerVehiclesData[i].previousPos = idx;
                listOfTrainIndicatorOnStationPanel[idx].enabled = true;
                string[] splitted = playerVehiclesData[i].locomotorName.Split(new char[] {
                    '_'
                });
                if (splitted[1] == currentCameraIsOnTrainIdx) {
                    listOfTrainIndicatorOnStationPanel[idx].color = Color.red;
                    // Index i is reused on playerVehicles, so it assumes the same order as
                    // playerVehiclesData.
                    currentActiveLocomotor = playerVehicles[i];
                } else {
                    listOfTrainIndicatorOnStationPanel[idx].color = Color.yellow;
                }
                break;
            }
        }
    }
    /// <summary>
    /// The sprite name decides the action, with the text between '(' and ')' of the object's name
    /// as the key. "Swich" toggles that rail switch through the API; "DoubleToOne" calls
    /// gotChangeOneTwoSwitch on every track part named "railBlock_" plus that key.
    /// </summary>
    void gotClickOnTrackPartContainer(GameObject _go) {
        if (_go.GetComponent < SpriteRenderer > ().sprite.name.Contains("Swich")) {
            string result = CommonStaticData.getValueBetweenChar('(', ')', _go.name);
            CreatedRoadsAPI.setRailSwitchOnRunnigMode(result, _go.GetComponent < SpriteRenderer > (), listOfRotateSwitchController);
        }
        if (_go.GetComponent < SpriteRenderer > ().sprite.name.Contains("DoubleToOne")) {

            string result = CommonStaticData.getValueBetweenChar('(', ')', _go.name);
            foreach (GameObject go in trackPartsList) {
                if (go.name == "railBlock_" + result) {
                    go.GetComponent < DataOnTrainBlock > ().gotChangeOneTwoSwitch();
                }
            }
        }
    }
    /// <summary>
    /// The value is stored so changeCamera reapplies it after a train change.
    /// </summary>
    public void OnChangeSliderCameraDistance(Slider s){
        newCameraDistance = s.value;
        smoothFollowOnCamera.distance = newCameraDistance;
    }
    public void OnChangeSliderCameraHeight(Slider s) {
        newCameraHeight = s.value;
        smoothFollowOnCamera.height = newCameraHeight;
    }
    /// <summary>
    /// The game ends when no train has a speed above 0; once the panel is shown, the repeating
    /// check stops.
    /// </summary>
    void checkForGameOver() {
        bool isTrainMoving = false;
        foreach(CreatedRoadsAPI.PlayerVehiclesData pvd in playerVehiclesData){
            if(pvd._splineWalker.speed > 0) {
                isTrainMoving = true;
                break;
            }
        }
        if (!isTrainMoving) {
            GameOverPanel.SetActive(true);
            CancelInvoke("checkForGameOver");     
        }
    }
}
}
