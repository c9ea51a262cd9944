/*
 * Sets up and runs a demo train scene: Start caches the station panel's train and switch indicator
 * sprites, StartGame packs the inspector settings into one container and waits for the
 * track-building coroutine, then activateTrains hands back the follow camera, vehicles, vehicle
 * data, active locomotor and followed train index. The remaining methods handle button names,
 * speed clicks, block-change strings and clicks on panel track parts. changeCamera writes the
 * camera index, active locomotor and followed train index, and gotTrainChangeRailBlock reads the
 * train index to colour the indicators.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace GallaDex.TrackAndTrainFramework
{
    public class DemoGameController : MonoBehaviour
    {
        [Header("Manual Example To Set Track To Use")]
        public int trackIdxToUseInGame;
        public BBTracksContainerScriptable tracksDataContainer;

        /// <summary>
        /// Besides being passed to track setup, these four values are reapplied to the follow
        /// camera every time changeCamera switches vehicles.
        /// </summary>
        [Header("x=distance y=height z=rotDamping w=heightDamp")]
        public Vector4 m_playerTrainLocomotorCameraSettings = new Vector4(40.0f, 15.0f, 3.0f, 3.0f);

        public bool removeTilesBasement = false;
        public bool removeTrackContainerTiles = false;
        public GameObject MainCameraTrainPrefab = null;
        public GameObject CameraStationPanel = null;
        public GameObject CompleteRealBaseTrack = null;
        public GameObject baseStationController = null;

        [HideInInspector]
        public SmoothFollow smoothFollowOnCamera;

        private int activeCamera = 0;
        public bool updateStationPanel = false;

        private CreatedRoadsAPI.PlayerVehiclesData[] playerVehiclesData;

        [HideInInspector]
        public GameObject[] playerVehicles;

        /// <summary>
        /// Start expects children named base(0) through base(129) under baseStationController, each
        /// with both indicator sprites, or the chained Find lookup has nothing to search.
        /// </summary>
        private const int numberOfTilesOnStationPanel = 130;

        /// <summary>
        /// Entry i in this list and the switch list below belongs to panel tile base(i), so a block
        /// position from gotTrainChangeRailBlock indexes this list directly.
        /// </summary>
        private List<SpriteRenderer> listOfTrainIndicatorOnStationPanel = new List<SpriteRenderer>();
        private List<SpriteRenderer> listOfSwitchIndicatorOnStationPanel = new List<SpriteRenderer>();
        public List<CommonStaticData.RotateRailSwitchData> listOfRotateSwitchController = new List<CommonStaticData.RotateRailSwitchData>();

        [HideInInspector]
        public List<DataOnTrainBlock> listOfOneTwoController = new List<DataOnTrainBlock>();

        public float powerPoleYScale = 1.0f;
        public bool removeRailBolts = true;

        List<string> trackData; 
        public float trainSpeedAtStart = 150.0f;
        List<GameObject> trackPartsList = new List<GameObject>();

        GameObject currentActiveLocomotor;

        /// <summary>
        /// Second '_'-separated part of the followed vehicle's name; empty until activateTrains
        /// fills it.
        /// </summary>
        string currentCameraIsOnTrainIdx = string.Empty;

        void Start()
        {
            // trackIdxToUseInGame must be a valid index into tracksDataList.
            trackData = tracksDataContainer.tracksDataList[trackIdxToUseInGame].TracksData;
            for (int i = 0; i < numberOfTilesOnStationPanel; i++)
            {
                listOfTrainIndicatorOnStationPanel.Add(baseStationController.transform.Find("base(" + i.ToString() + ")").Find("New Sprite").GetComponent<SpriteRenderer>());
                listOfSwitchIndicatorOnStationPanel.Add(baseStationController.transform.Find("base(" + i.ToString() + ")").Find("New Sprite (1)").GetComponent<SpriteRenderer>());
            }
            // Building runs as a coroutine so track setup can span several frames.
            StartCoroutine(StartGame());
        }

        /// <summary>
        /// Any button name not listed here is ignored.
        /// </summary>
        void gotButtonClick(GameObject _go)
        {
            switch (_go.name)
            {
                case "ButtonStationPanel":
                    if (CameraStationPanel.activeSelf)
                    {
                        CameraStationPanel.SetActive(false);
                    }
                    else
                    {
                        CameraStationPanel.SetActive(true);
                    }

                    break;
                case "ButtonChangeCamera":
                    changeCamera();
                    break;
                case "ButtonMainmenu":
                    SceneManager.LoadScene("MainMenu");
                    break;
            }
        }

        /// <summary>
        /// Clicks do nothing until activateTrains or changeCamera has set an active locomotor; true
        /// raises speed, false lowers it.
        /// </summary>
        void gotClickOnTrainSpeed(GameObject _go)
        {
            switch (_go.name)
            {
                case "TrainSpeedDown":
                    if (currentActiveLocomotor)
                    {
                        currentActiveLocomotor.GetComponent<SplineWalker>().changeSpeedController(false);
                    }

                    break;
                case "TrainSpeedUp":
                    if (currentActiveLocomotor)
                    {
                        currentActiveLocomotor.GetComponent<SplineWalker>().changeSpeedController(true);
                    }
                    break;
            }
        }

        IEnumerator StartGame()
        {
            //! Only to hold all variable in one class so that I don't have to pass all variables
            CreatedRoadsAPI.StartGameDataContainer completeDataContainer = new CreatedRoadsAPI.StartGameDataContainer();
            completeDataContainer.baseStationController = baseStationController;
            completeDataContainer.CompleteRealBaseTrack = CompleteRealBaseTrack;
            completeDataContainer.listOfOneTwoController = listOfOneTwoController;
            completeDataContainer.listOfRotateSwitchController = listOfRotateSwitchController;
            completeDataContainer.listOfSwitchIndicatorOnStationPanel = listOfSwitchIndicatorOnStationPanel;
            completeDataContainer.listOfTrainIndicatorOnStationPanel = listOfTrainIndicatorOnStationPanel;
            completeDataContainer.MainCameraTrainPrefab = MainCameraTrainPrefab;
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

            // Trains are only activated after the whole track setup coroutine has finished.
            yield return StartCoroutine(CreatedRoadsAPI.startGame(completeDataContainer));

            // The camera component is taken from the container, as startGame may have set it, and
            // all out values overwrite this controller's fields.
            CreatedRoadsAPI.activateTrains(completeDataContainer.smoothFollowOnCamera, out smoothFollowOnCamera, out playerVehicles,
                out playerVehiclesData, out currentActiveLocomotor, out currentCameraIsOnTrainIdx, updateStationPanel);

            yield return new WaitForEndOfFrame();
        }

        void changeCamera()
        {
            // Cycles through the vehicles and wraps to the first after the last; with three
            // vehicles the index goes 0, 1, 2, 0.
            if (activeCamera == playerVehicles.Length - 1)
            {
                activeCamera = 0;
            }
            else
            {
                activeCamera++;
            }

            smoothFollowOnCamera.target = playerVehicles[activeCamera].transform;
            currentActiveLocomotor = playerVehicles[activeCamera];
            // The vehicle name must contain '_'; for a name like Train_2 the followed index
            // becomes "2".
            string[] temp = playerVehicles[activeCamera].transform.name.Split(new char[] { '_' });
            currentCameraIsOnTrainIdx = temp[1];
            smoothFollowOnCamera.distance = m_playerTrainLocomotorCameraSettings.x;
            smoothFollowOnCamera.height = m_playerTrainLocomotorCameraSettings.y;
            smoothFollowOnCamera.rotationDamping = m_playerTrainLocomotorCameraSettings.z;
            smoothFollowOnCamera.heightDamping = m_playerTrainLocomotorCameraSettings.w;
        }

        void gotTrainChangeRailBlock(string blockId)
        {
            // While the panel is hidden, block changes are dropped and no indicator is moved.
            if (CameraStationPanel.activeSelf == false)
            {
                return;
            }
            
            // blockId is the locomotor name and a tile position joined by '#', so "Train_1#12"
            // gives locomotor Train_1 and tile 12, which must be below 130.
            string[] temp = blockId.Split(new char[] { '#' });
            string locomotorName = temp[0];
            int pos = int.Parse(temp[1]);
            for (int i = 0; i < playerVehiclesData.Length; i++)
            {
                if (playerVehiclesData[i].locomotorName == locomotorName)
                {
                    // previousPos of -1 means this train has not lit a tile yet.
                    if (playerVehiclesData[i].previousPos == -1)
                    {
                        //! nothing
                    }
                    else
                    {
                        // Switching off the old tile keeps one lit indicator per train.
                        listOfTrainIndicatorOnStationPanel[playerVehiclesData[i].previousPos].enabled = false;
                    }

                    playerVehiclesData[i].previousPos = pos;
                    listOfTrainIndicatorOnStationPanel[pos].enabled = true;

                    string[] temp2 = playerVehiclesData[i].locomotorName.Split(new char[] { '_' });

                    // The followed train shows red and the others yellow; playerVehicles[i] is
                    // assumed to match playerVehiclesData[i] when it becomes the active locomotor.
                    if (temp2[1] == currentCameraIsOnTrainIdx)
                    {
                        listOfTrainIndicatorOnStationPanel[pos].color = Color.red;
                        currentActiveLocomotor = playerVehicles[i];
                    }
                    else
                    {
                        listOfTrainIndicatorOnStationPanel[pos].color = Color.yellow;
                    }
                    // Only the first vehicle with a matching name is updated.
                    break;
                }
            }
        }


        void gotClickOnTrackPartContainer(GameObject _go)
        {
            // Both sprite checks run independently, so a sprite whose name held both markers would
            // trigger both actions.
            if (_go.GetComponent<SpriteRenderer>().sprite.name.Contains("Swich"))
            {
                // The identifier is the text between the parentheses of the clicked object's name,
                // so base(17) gives "17".
                string railBlockIdentifier = CommonStaticData.getValueBetweenChar('(', ')', _go.name);

                CreatedRoadsAPI.setRailSwitchOnRunnigMode(railBlockIdentifier, _go.GetComponent<SpriteRenderer>(), listOfRotateSwitchController);
            }
            if (_go.GetComponent<SpriteRenderer>().sprite.name.Contains("DoubleToOne"))
            {
                string railBlockIdentifier = CommonStaticData.getValueBetweenChar('(', ')', _go.name);
                foreach (GameObject go in trackPartsList)
                {
                    // Every track part named railBlock_ plus that identifier has its one-two
                    // switch toggled, not just the first.
                    if (go.name == "railBlock_" + railBlockIdentifier)
                    {
                        go.GetComponent<DataOnTrainBlock>().gotChangeOneTwoSwitch();
                    }
                }
            }
        }
    } //! end class
} //! end namespace
