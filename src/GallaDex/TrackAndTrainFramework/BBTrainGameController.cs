/*
 * Runs a tile-based track editor and its play mode. In Setting mode, clicks on station-panel tiles
 * place or clear the selected part sprite. In Running mode the same clicks turn switches and
 * one/two blocks on the built track. Start caches the per-tile indicator sprites, finds the part
 * palette images and lists the saved tracks. createTrack needs a tile whose sprite name contains
 * "_train"; it serializes the non-empty tiles, builds the scene through CreatedRoadsAPI.startGame
 * and takes back vehicles and camera from activateTrains. After that, gotTrainChangeRailBlock
 * moves train markers on the panel and changeCamera cycles the follow camera through the vehicles.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;


namespace GallaDex.TrackAndTrainFramework
{
    public class BBTrainGameController : MonoBehaviour {
        /// <summary>
        /// Setting is the editing phase, where tile clicks place parts. Running is set at the end
        /// of createTrack, and from then on tile clicks operate switches and blocks instead.
        /// </summary>
        public enum RailGameMode
        {
            Setting,
            Running,
        }

        /// <summary>
        /// Pairs a rotate switch script with its switch state and a position index.
        /// </summary>
        public struct RotateRailSwitchData
        {
            public BBRotateRailSwitch bBRotateRailSwitchScript;
            public BBRotateRailSwitch.SwitchState switchState;
            public int positionIdx;
        }
    
        [Header("x=distance y=height z=rotDamping w=heightDamp")]
        public Vector4 m_playerCarCameraSettings = new Vector4(8f, 2f, 3f, 3f);
        /// <summary>
        /// changeCamera copies x, y, z and w into the follow camera's distance, height,
        /// rotationDamping and heightDamping. Both camera vectors are also passed to startGame.
        /// </summary>
        [Header("x=distance y=height z=rotDamping w=heightDamp")]
        public Vector4 m_playerTrainLocomotorCameraSettings = new Vector4(40, 15, 3, 3);
        //Enumerazioni
        public RailGameMode railGameMode = RailGameMode.Setting;
        //Array and lists
        CreatedRoadsAPI.PlayerVehiclesData[] playerVehiclesData;
        /// <summary>
        /// Filled by activateTrains after startGame. gotTrainChangeRailBlock uses the same index n
        /// here as in playerVehiclesData, so the two arrays must stay in the same order.
        /// </summary>
        public GameObject[] playerVehicles;
        /// <summary>
        /// Holds one renderer per station panel tile, taken from the child of the object named
        /// base(n). Start adds them in order, so the list index equals the tile number and valid
        /// block numbers run from 0 to 139.
        /// </summary>
        List<SpriteRenderer> listOfTrainIndicatorOnStationPanel = new List<SpriteRenderer>();
        /// <summary>
        /// Filled in the same order as the train indicators, from each tile's "New Sprite (1)"
        /// child, and passed to startGame.
        /// </summary>
        List<SpriteRenderer> listOfSwitchIndicatorOnStationPanel = new List<SpriteRenderer>();
        public List<CommonStaticData.RotateRailSwitchData> listOfRotateSwitchController = new List<CommonStaticData.RotateRailSwitchData>();
        public List<DataOnTrainBlock> listOfOneTwoController = new List<DataOnTrainBlock>();
	    /// <summary>
	    /// createTrack adds one "base(n)#spriteName" entry for each non-empty tile, and the list is
	    /// then handed to startGame.
	    /// </summary>
	    List<string> trackData = new List<string>();
	    /// <summary>
	    /// Passed to startGame. In Running mode, tile clicks search it for objects named railBlock_
	    /// followed by the tile index.
	    /// </summary>
	    List<GameObject> trackPartsList = new List<GameObject>();
        public List<Image> trackPartImageContainerList = null;
        //Prefabs
        public GameObject MainCameraTrainPrefab;
	    public GameObject cameraSettings;
        public GameObject CompleteRealBaseTrack;
        public GameObject baseStationController;
        [HideInInspector]  public SmoothFollow smoothFollowOnCamera;
        //activeCamera
        int activeCamera   = 0;
        //Primitive types
	    string currentCameraIsOnTrainIdx = string.Empty;
        //UnityObjects
        [HideInInspector]  public Sprite currentSelectedTrackPartImage;
        public GameObject defaultCurrentSelectedTrackPartImage;
        public Sprite defaultSpriteOnTrackContainer;
        //Constants
        const int numberOfTilesOnStationPanel = 140;

        /// <summary>
        /// Of these values only updateStationPanel is used directly here, passed to activateTrains.
        /// The others are copied into the StartGameDataContainer in createTrack.
        /// </summary>
        public bool updateStationPanel = false;
        public bool removeTilesBasement = false;
        public bool removeTrackContainerTiles = false;
        public float trainSpeedAtStart = 0;
        public float powerPoleYScale = 1f;
        public bool removeRailBolts = true;

        /// <summary>
        /// Filled on the first setBaseStationControllerButtons call and reused after that, so it
        /// holds only the tiles that existed at that moment.
        /// </summary>
        OnMouseEventController[] _OnMouseEventControllerList;
	    /// <summary>
	    /// Set to false while the pointer is over a camera slider, so gotClickOnTrackPartContainer
	    /// ignores tile clicks during that time.
	    /// </summary>
	    bool canClickOnCreatePanel = true;
	
        /// <summary>
        /// Target of the speed buttons. It is set by activateTrains, by changeCamera, and by
        /// gotTrainChangeRailBlock when the camera's train enters a block.
        /// </summary>
        private GameObject currentActiveLocomotor;
	
        /// <summary>
        /// Each button reference is looked up by name on the first setButtons call that finds it
        /// null, and is cached after that.
        /// </summary>
        GameObject ButtonChangeCamera;
        GameObject ButtonCreateTrack;
        GameObject ButtonReload;
        GameObject ButtonSaveRailTrack;
        GameObject ButtonViewStationController;
        Text TextMessageOnGameSettings;

        /// <summary>
        /// The argument order of setButtons is play, reload, change camera, save, view panel. So at
        /// start, play, reload and save are on, and change camera and station view are off. Every
        /// tile base(n) must have the children "New Sprite" and "New Sprite (1)".
        /// </summary>
        void Start () {
            setButtons(true, true, false, true, false);
            for(int n=0;n<numberOfTilesOnStationPanel;n++){
			    listOfTrainIndicatorOnStationPanel.Add(
				    baseStationController.transform.Find("base("+n.ToString()+")").Find("New Sprite").GetComponent<SpriteRenderer>()
				    );
			    listOfSwitchIndicatorOnStationPanel.Add(
			  		baseStationController.transform.Find("base("+n.ToString()+")").Find("New Sprite (1)").GetComponent<SpriteRenderer>()
				    );
            }
            GameObject[] imageContainerList = GameObject.FindGameObjectsWithTag("trackPartImageContainer");
            trackPartImageContainerList = new List<Image>();
            foreach (GameObject container in imageContainerList){
                trackPartImageContainerList.Add(container.GetComponent<Image>());
            }
            // The default palette entry starts out selected: its propImage sprite becomes the
            // current part and it is tinted green, just as a click in gotClickOnTrackPartSelection
            // would do.
            currentSelectedTrackPartImage = defaultCurrentSelectedTrackPartImage.transform.Find("propImage").GetComponent<Image>().sprite;
            defaultCurrentSelectedTrackPartImage.GetComponent<Image>().color     = Color.green;
            popolateCreatedAssets(CreatedRoadsAPI.TrackTypeAPI.RailAndRoad);
        }

        /// <summary>
        /// The action is chosen by the clicked object's name. Until a locomotor is active, which
        /// first happens once createTrack finishes, both cases do nothing.
        /// </summary>
        void gotClickOnTrainSpeed(GameObject _go){
		    switch(_go.name)
		    {
			    case "TrainSpeedDown":
				    if(currentActiveLocomotor){
					    currentActiveLocomotor.GetComponent<SplineWalker>().changeSpeedController(false);
				    }
				    break;
			    case "TrainSpeedUp":
				    if(currentActiveLocomotor){
					    currentActiveLocomotor.GetComponent<SplineWalker>().changeSpeedController(true);
				    }
				    break;
		    }
	    }
	
        /// <summary>
        /// Every button is told apart by the clicked object's name. A name that is not listed has
        /// no effect.
        /// </summary>
        void gotButtonClick(GameObject _go){
            switch(_go.name)
            {
                case "ButtonChangeCamera":
                    changeCamera();
                    break;
                case "ButtonCreateTrack":
                // Both names start the same createTrack coroutine.
                case "ButtonPlayTrack":
			        if(ExternalAndroidController.Inter.G_gameType==ExternalAndroidController.GameType.GUANGGAOBAO){
			        }
			        else if(ExternalAndroidController.Inter.G_gameType==ExternalAndroidController.GameType.HEIBAO){
			        }
                    StartCoroutine(createTrack());
                    break;
                case "ButtonViewStationController":
                    if(cameraSettings.activeSelf){
                        cameraSettings.SetActive(false);
                    } else {
                        // Clear flags Nothing makes the settings camera draw over the existing
                        // frame contents without clearing them first.
                        cameraSettings.GetComponent<Camera>().clearFlags = CameraClearFlags.Nothing;
                        cameraSettings.SetActive(true);
                    }

                    // Every BBUIDragAndHide under this object gets gotButtonControllerF(true) each
                    // time the station view is shown or hidden.
                    BBUIDragAndHide[] panels = gameObject.GetComponentsInChildren<BBUIDragAndHide>();
                    foreach (BBUIDragAndHide panel in panels)
                    {
                        panel.gotButtonControllerF(true);
                    }
                    break;
                case "ButtonSaveRailTrack":
                    // saveTrack reloads the scene after writing the file, so the editor comes back
                    // in Setting mode.
                    saveTrack(GameObject.Find("InputFieldTrackName").GetComponent<InputField>().text, CreatedRoadsAPI.TrackTypeAPI.RailAndRoad);
                    break;
                case "ButtonReload":
                    SceneManager.LoadScene(SceneManager.GetActiveScene().name);
                    break;
                    // Resets every tile to the default sprite and marks it empty. That is the
                    // state that Setting-mode clicks and createTrack check.
                    case "ButtonCleanTrack":
                    OnMouseEventController[] newContainer = baseStationController.GetComponentsInChildren<OnMouseEventController>();
                    for (int i = 0; i < newContainer.Length; i++) {
                        OnMouseEventController trackPart = newContainer[i];
                        trackPart.transform.GetComponent<SpriteRenderer>().sprite = defaultSpriteOnTrackContainer;
                        trackPart.GetComponent<BBOnCreateBaseController>().isEmpty = true;
                    }
                    break;
                case "ButtonMainMenu":
                    SceneManager.LoadScene("MainMenu");
                    break;
            }
        }

        /// <summary>
        /// The previous vehicle's onboard camera is switched off first. activeCamera then wraps
        /// around: with 3 vehicles it goes 0, 1, 2, 0. The vehicle name's part after the first '_'
        /// becomes currentCameraIsOnTrainIdx. For example, "loco_2" gives "2", which
        /// gotTrainChangeRailBlock compares to decide which marker is red.
        /// </summary>
        void changeCamera(){
            playerVehiclesData[activeCamera]._splineWalker.cameraOnBoard.SetActive(false);
            if(playerVehicles.Length==0)
                return;
            activeCamera = activeCamera==playerVehicles.Length-1 ? 0 : activeCamera+1;
            smoothFollowOnCamera.target   = playerVehicles[activeCamera].transform;
            currentActiveLocomotor        = playerVehicles[activeCamera];
            string[] splitted = playerVehicles[activeCamera].transform.name.Split('_');
            currentCameraIsOnTrainIdx     = splitted[1];
            smoothFollowOnCamera.distance     = m_playerTrainLocomotorCameraSettings.x;
            smoothFollowOnCamera.height       = m_playerTrainLocomotorCameraSettings.y;
            smoothFollowOnCamera.rotationDamping = m_playerTrainLocomotorCameraSettings.z;
            smoothFollowOnCamera.heightDamping   = m_playerTrainLocomotorCameraSettings.w;
        }

        /// <summary>
        /// Resets every palette container to white and tints the clicked one green. Its propImage
        /// sprite becomes the part placed by the next Setting-mode tile click.
        /// </summary>
        void gotClickOnTrackPartSelection(GameObject _go){
            foreach (Image container in trackPartImageContainerList){
                container.color = Color.white;
            }

            _go.GetComponent<Image>().color                  = Color.green;
            currentSelectedTrackPartImage = _go.transform.Find("propImage").GetComponent<Image>().sprite;
        }

        /// <summary>
        /// In Setting mode, clicking a tile that shows the default sprite places the selected part,
        /// and clicking any other tile clears it. The test compares sprite names, not sprite
        /// references.
        /// </summary>
        void gotClickOnTrackPartContainer(GameObject _go){
                if(canClickOnCreatePanel==false)
                    return ;
                switch(railGameMode)
                {
                    case RailGameMode.Setting:
                        if(_go.GetComponent<SpriteRenderer>().sprite.name == defaultSpriteOnTrackContainer.name){
                            // Only one car can be on the board. Before a part whose name contains
                            // "car" is placed, every trackBaseContainer tile whose sprite name
                            // contains "car" is reset to empty.
                            if(currentSelectedTrackPartImage.name.Contains("car")){
                                GameObject[] containerBase = GameObject.FindGameObjectsWithTag("trackBaseContainer");
                                for (int i = 0; i < containerBase.Length; i++) {
                                    if(containerBase[i].GetComponent<SpriteRenderer>().sprite.name.Contains("car")){
                                        containerBase[i].GetComponent<SpriteRenderer>().sprite = defaultSpriteOnTrackContainer;
                                        containerBase[i].GetComponent<BBOnCreateBaseController>().isEmpty = true;
                                    }
                                }
                                _go.GetComponent<SpriteRenderer>().sprite                      = currentSelectedTrackPartImage;
                                _go.GetComponent<BBOnCreateBaseController>().isEmpty = false;
                                // If the placed sprite's texture is 256 pixels high, it is resized
                                // to 512x512. Texture2D.Resize changes the texture object itself.
                                if(_go.GetComponent<SpriteRenderer>().sprite.texture.height == 256){
                                    _go.GetComponent<SpriteRenderer>().sprite.texture.Resize(512,512);
                                }
                            } else {
                                _go.GetComponent<SpriteRenderer>().sprite                      = currentSelectedTrackPartImage;
                                _go.GetComponent<BBOnCreateBaseController>().isEmpty = false;
                                if(_go.GetComponent<SpriteRenderer>().sprite.texture.height == 256){
                                    _go.GetComponent<SpriteRenderer>().sprite.texture.Resize(512,512);
                                }
                            }

                        }else{
				            _go.GetComponent<SpriteRenderer>().sprite                      = defaultSpriteOnTrackContainer;
				            _go.GetComponent<BBOnCreateBaseController>().isEmpty = true;
                        }
                        break;
                    case RailGameMode.Running:
                        // In Running mode only switch and DoubleToOne tiles react. The tile name
                        // "base(n)" gives n, which identifies the switch or the railBlock_n
                        // object.
                        if(_go.GetComponent<SpriteRenderer>().sprite.name.Contains("Swich")){
				            // For example, "base(12)" gives "12".
				            string idxStr = getValueBetweenChar('(', ')', _go.name);
				            CreatedRoadsAPI.setRailSwitchOnRunnigMode(idxStr, _go.GetComponent<SpriteRenderer>(), listOfRotateSwitchController);
                        }

				        if(_go.GetComponent<SpriteRenderer>().sprite.name.Contains("DoubleToOne"))
				        {
					        string idxStr = CommonStaticData.getValueBetweenChar('(', ')', _go.name);
					        // Every object in trackPartsList named railBlock_n is toggled, because
					        // the loop does not stop at the first match.
					        foreach(GameObject go in trackPartsList){
						        if(go.name == "railBlock_"+idxStr){
							        go.GetComponent<DataOnTrainBlock>().gotChangeOneTwoSwitch();
						        }
					        }
				        }
                        break;
                }
            }

            /// <summary>
            /// The coroutine checks for a train tile, dims and collects the tiles, serializes them,
            /// builds the track through startGame, then activates the trains and switches to
            /// Running. The first loop stops at the first non-empty tile whose sprite name contains
            /// "_train". If there is none, a message is shown and nothing else changes.
            /// </summary>
            IEnumerator createTrack(){
			    Debug.Log("Unity==开始游戏协程-createTrack");

			    OnMouseEventController[] imageContainer = baseStationController.GetComponentsInChildren<OnMouseEventController>();
			    List<OnMouseEventController> _newContainer = new List<OnMouseEventController>();
			    bool gotTrain = false;
			    for(int m = 0; m < imageContainer.Length; m++){
				    if(!imageContainer[m].gameObject.GetComponent<BBOnCreateBaseController>().isEmpty
					    && imageContainer[m].transform.GetComponent<SpriteRenderer>().sprite.name.Contains("_train")){
					    gotTrain = true;break;
				    }
			    }
			    if(!gotTrain){
				    showMessage("不能玩，找不到火车或汽车");
				    yield break;
			    }

			    // Each tile's alpha is set to 0.5. Tiles are then fetched again by name, base(0)
			    // up to base(count-1), so the _newContainer index equals the tile number whatever
			    // order GetComponentsInChildren returned.
			    for(int n = 0; n < imageContainer.Length; n++){
				    Color _newColor = imageContainer[n].transform.GetComponent<SpriteRenderer>().color;
				    _newColor.a = 0.5f;
				    imageContainer[n].transform.GetComponent<SpriteRenderer>().color = _newColor;
				    _newContainer.Add(baseStationController.transform.Find("base("+n.ToString()+")").GetComponent<OnMouseEventController>());
			    }

			    Debug.Log("---------------------------------------->>> _newContainer : " +_newContainer.Count);
			    // Only non-empty tiles are recorded. Tile 7, for example, becomes "base(7)#"
			    // followed by its sprite name.
			    for(int num = 0; num < _newContainer.Count; num++){
				    if(!_newContainer[num].gameObject.GetComponent<BBOnCreateBaseController>().isEmpty){
					    string _s =  "base("+num.ToString()+")#"
						    +_newContainer[num].transform.GetComponent<SpriteRenderer>().sprite.name;
					    trackData.Add(_s);
				    }
			    }
                // In play, the play and save buttons are turned off, and reload, change camera and
                // station view are turned on.
                setButtons(false, true, true, false, true);
                showMessage("Loading...");

                CreatedRoadsAPI.StartGameDataContainer completeDataContainer = new CreatedRoadsAPI.StartGameDataContainer();
                completeDataContainer.baseStationController                 = baseStationController;
                completeDataContainer.CompleteRealBaseTrack                 = CompleteRealBaseTrack;
                completeDataContainer.listOfOneTwoController                = listOfOneTwoController;
                completeDataContainer.listOfRotateSwitchController          = listOfRotateSwitchController;
                completeDataContainer.listOfSwitchIndicatorOnStationPanel   = listOfSwitchIndicatorOnStationPanel ;
                completeDataContainer.listOfTrainIndicatorOnStationPanel    = listOfTrainIndicatorOnStationPanel;
                completeDataContainer.MainCameraTrainPrefab                 = MainCameraTrainPrefab;
                completeDataContainer.m_playerCarCameraSettings             = m_playerCarCameraSettings;
                completeDataContainer.m_playerTrainLocomotorCameraSettings  = m_playerTrainLocomotorCameraSettings;
                completeDataContainer.numberOfTilesOnStationPanel           = numberOfTilesOnStationPanel;
                completeDataContainer.powerPoleYScale                       = powerPoleYScale;
                completeDataContainer.removeRailBolts                       = removeRailBolts;
                completeDataContainer.removeTilesBasement                   = removeTilesBasement;     
                completeDataContainer.removeTrackContainerTiles             = removeTrackContainerTiles; 
                completeDataContainer.smoothFollowOnCamera                  = smoothFollowOnCamera; 
                completeDataContainer.trackData                             = trackData;
                completeDataContainer.trackPartsList                        = trackPartsList;
                completeDataContainer.trainSpeedAtStart                     = trainSpeedAtStart;
                // Waits for the startGame coroutine to finish, so activateTrains runs only after
                // the track has been built.
                yield return StartCoroutine(CreatedRoadsAPI.startGame(completeDataContainer));

                // Through out parameters, activateTrains replaces the camera, both vehicle arrays,
                // the active locomotor and the camera train index.
                CreatedRoadsAPI.activateTrains(completeDataContainer.smoothFollowOnCamera, out smoothFollowOnCamera,out playerVehicles, out playerVehiclesData,
                    out currentActiveLocomotor, out currentCameraIsOnTrainIdx, updateStationPanel);
                
                // The mode changes to Running only after activation, so tile clicks during loading
                // still follow the Setting rules.
                gameObject.BroadcastMessage("gotButtonController");
                    railGameMode = RailGameMode.Running;
                    // GameObject.Find returns only active objects, so PanelTrackPartChoice must
                    // still be active when this line runs.
                    GameObject.Find("PanelTrackPartChoice").SetActive(false);
                    BBUIDragAndHide[] panels = gameObject.GetComponentsInChildren<BBUIDragAndHide>();
                    foreach (BBUIDragAndHide panel in panels)
                    {
                        panel.gotButtonControllerF(true);
                    }
                    cameraSettings.SetActive(false);
                    yield break;
        }

        /// <summary>
        /// Tile clicks are turned off while an animated panel is open and turned back on when it
        /// closes. panelName is not read.
        /// </summary>
        void animatedPanelIsOpen(string panelName){
            setBaseStationControllerButtons(false);
        }

        void animatedPanelIsClosed(string panelName){
            setBaseStationControllerButtons(true);
        }

        void setBaseStationControllerButtons(bool wantButtActive){
            if(_OnMouseEventControllerList == null  ){
                _OnMouseEventControllerList = baseStationController.GetComponentsInChildren<OnMouseEventController>();
            }
            foreach (OnMouseEventController control in _OnMouseEventControllerList)
            {
                control.enabledCall = wantButtActive;
            }
        }
        /// <summary>
        /// Returns the text between the first 'first' and the first 'second' character. A missing
        /// 'first' starts the result at index 0, and a missing 'second' runs it to the end. For
        /// example, "abc)" gives "abc" (-1 and 3, length 3), and "(12" gives "12".
        /// </summary>
        string getValueBetweenChar(char first, char second, string completeString)
        {
            int firstValue  = -1;
            int secondValue = completeString.Length;
            if(completeString.IndexOf(first) != -1){
                firstValue = completeString.IndexOf(first);
            }
            if(completeString.IndexOf(second) != -1){
                secondValue = completeString.IndexOf(second);
            }
            return completeString.Substring(firstValue + 1,secondValue - firstValue - 1);
        }

	    /// <summary>
	    /// blockId has the form "locomotorName#blockIndex". The matching vehicle's old marker is
	    /// hidden unless previousPos is still -1, which marks its first report. The new block's
	    /// marker is then shown red for the camera's train, which also becomes
	    /// currentActiveLocomotor, and yellow for any other train. The block must be between 0 and
	    /// 139.
	    /// </summary>
	    void gotTrainChangeRailBlock(string blockId){
            string[] trainNameblockSplitted = blockId.Split('#');
		    string name = trainNameblockSplitted[0];
            int block = int.Parse(trainNameblockSplitted[1]);
       		
		    for(int n=0;n<playerVehiclesData.Length;n++){
			    if(playerVehiclesData[n].locomotorName == name)
			    {
                    //previousPos
				    if(playerVehiclesData[n].previousPos == -1){//prima posizione
					
				    }else{
					    listOfTrainIndicatorOnStationPanel[playerVehiclesData[n].previousPos].enabled = false;
				    }
				    playerVehiclesData[n].previousPos = block;
				
				    listOfTrainIndicatorOnStationPanel[block].enabled = true;
				
				    string[] splitted = playerVehiclesData[n].locomotorName.Split('_');
				    if(splitted[1]==currentCameraIsOnTrainIdx){//quello su cui c'è la camera
					    listOfTrainIndicatorOnStationPanel[block].color = Color.red;
					    currentActiveLocomotor = playerVehicles[n];
				    }else{
					    listOfTrainIndicatorOnStationPanel[block].color = Color.yellow;
				    }
				
				    break;
			    }
		    }
		
	    }

        /// <summary>
        /// Empty names are ignored. Only renderers whose object name contains "base" are kept,
        /// which skips the "New Sprite" indicator children. Tiles showing "basePlaneBordered" are
        /// skipped too. Each kept tile is saved as "objectName#spriteName" under "RailAndRoad_"
        /// plus the name, and then the scene reloads.
        /// </summary>
        void saveTrack(string trackName, CreatedRoadsAPI.TrackTypeAPI type){
            if(string.IsNullOrEmpty(trackName))
                return ;
            switch(type)
            {
                case CreatedRoadsAPI.TrackTypeAPI.RailAndRoad:
                    trackName = "RailAndRoad_"+trackName;
                    break;
            }
            List<string> trackDataToSave     = new List<string>();
            SpriteRenderer[] containerTrack         = baseStationController.GetComponentsInChildren<SpriteRenderer>();
            foreach (SpriteRenderer railContainer in containerTrack)
            {
                if(!railContainer.transform.name.Contains("base"))
                    continue;
                string nameOfSprite  = railContainer.sprite.name;
                string completeString = railContainer.gameObject.name+"#"+nameOfSprite;
                if(nameOfSprite == "basePlaneBordered")
                    continue;
                trackDataToSave.Add(completeString);
            }
            CommonStaticData.saveStringList(trackDataToSave, trackName);
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }

	
        /// <summary>
        /// Adds one UI row per saved track of the given type under ContentCreatedassetDataRoot.
        /// Each row's load button is renamed to the track name, so gotLoadAssetButtonClick can read
        /// the name from the clicked object. With no saved tracks, a single no-data row is added
        /// and its image sprite is null.
        /// </summary>
        void popolateCreatedAssets(CreatedRoadsAPI.TrackTypeAPI currentTrackType)
        {
            List<string> createdAssetList = CreatedRoadsAPI.getSingleCreatedRoads(currentTrackType);
            if(createdAssetList.Count>0){
                GameObject createdPrefab = Resources.Load("CreatedAssetDataItemCreateRunTime") as GameObject;
                GameObject sourceContainer = GameObject.Find("ContentCreatedassetDataRoot");
                for (int k = 0; k < createdAssetList.Count; k++) {
                    GameObject newDataRaw = Instantiate(createdPrefab);
                    Debug.Log(gameObject.name);
                    if(sourceContainer != null)
                    {
                        newDataRaw.transform.SetParent(sourceContainer.transform, false);
                    }
                    newDataRaw.transform.Find("TextAssetName").GetComponent<Text>().text = createdAssetList[k];
                    // A thumbnail is shown only when a file named after the track with ".png"
                    // added exists.
                    if(CommonStaticData._fileExists(createdAssetList[k]+".png"))
                    {
                        Texture2D texture = CommonStaticData.getTextureFromFile(createdAssetList[k]);
                        newDataRaw.transform.Find("ImageTrackType").GetComponent<RawImage>().enabled = true;
                        newDataRaw.transform.Find("ImageTrackType").GetComponent<RawImage>().texture = texture;
                    }
                    newDataRaw.transform.Find("ButtonLoadAsset").GetComponent<Button>().gameObject.name = createdAssetList[k];
                }
            }else{
                Sprite imageCreatedAsset = null;
                switch(currentTrackType){
                    case CreatedRoadsAPI.TrackTypeAPI.RedAndYellowRaceTrack:
                        break;
                    case CreatedRoadsAPI.TrackTypeAPI.SimpleCityRoad:
                        break;
                    case CreatedRoadsAPI.TrackTypeAPI.HQDRoad:
                        break;
                }
                GameObject emptyPrefab = Resources.Load("CreatedAssetsItemNodata") as GameObject;
                GameObject sourceContainerEmpty = GameObject.Find("ContentCreatedassetDataRoot");
                GameObject newDataRawEmpty = Instantiate(emptyPrefab);
                newDataRawEmpty.transform.SetParent(sourceContainerEmpty.transform, false);
                newDataRawEmpty.transform.Find("ImageTrackType").GetComponent<Image>().sprite = imageCreatedAsset;
            }
        }

        /// <summary>
        /// Saved names have the form "RailAndRoad_name". The part after the last '_' goes into the
        /// name field, so "RailAndRoad_loop" shows "loop". The field is then locked, and saveTrack
        /// adds the same prefix back. The tiles are rebuilt from the file into the CanvasGroup
        /// objects under PanelToDragSpritesList.
        /// </summary>
        IEnumerator i_gotLoadAssetButtonClick(GameObject _go){
            string[] splitted = _go.name.Split('_');
		    switch(splitted[0])
		    {
			    case "RailAndRoad":
				    break;
		    }
            GameObject.Find("InputFieldTrackName").GetComponent<InputField>().text = splitted[splitted.Length-1];
            GameObject.Find("InputFieldTrackName").GetComponent<InputField>().interactable = false;
		    CanvasGroup[] baseCont = GameObject.Find("PanelToDragSpritesList").GetComponentsInChildren<CanvasGroup>();
		    GameObject[] baseContainer = new GameObject[baseCont.Length];
		    for(int n=0;n<baseCont.Length;n++){
			    baseContainer[n] = baseCont[n].gameObject;
		    }
            CreatedRoadsAPI.createTrackImagesFromFile(_go.name, baseContainer, "base", false, '_', false, CreatedRoadsAPI.TrackTypeAPI.RailAndRoad);
            // Waits for the end of the frame before the panels are notified, so the images built
            // from the file are in place by then.
            yield return new WaitForEndOfFrame();
            BBUIDragAndHide[] panels = gameObject.GetComponentsInChildren<BBUIDragAndHide>();
            foreach (BBUIDragAndHide panel in panels)
            {
                panel.gotButtonController();
            }
        }

        /// <summary>
        /// Deletes the file named after the clicked object and reloads the scene, so Start builds
        /// the saved-track list again.
        /// </summary>
        void deleteFile(GameObject fileName){
            CommonStaticData.deleteFile(fileName.name);
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
        void gotLoadAssetButtonClick(GameObject _go){
            StartCoroutine(i_gotLoadAssetButtonClick(_go));
        }

        /// <summary>
        /// The slider is identified by its name. The zoom slider sets the orthographic size, and
        /// the other two move the settings camera along x or y while keeping its other coordinates.
        /// </summary>
        public void SliderCameraZoom(Slider s){
            switch(s.name)
            {
                case "SliderCameraZoom":
                    cameraSettings.GetComponent<Camera>().orthographicSize = s.value;
                    break;
                case "SliderCameraZoomMoveDX":
                    cameraSettings.transform.position = new Vector3(s.value, cameraSettings.transform.position.y, cameraSettings.transform.position.z);
                    break;
                case "SliderCameraZoomMoveUPDOWN":
                    cameraSettings.transform.position = new Vector3(cameraSettings.transform.position.x,s.value, cameraSettings.transform.position.z);
                    break;
            }
        }
        public void OnSliderCameraZoomSliderPointerEnter(){
            canClickOnCreatePanel = false;
        }
        public void OnSliderCameraZoomSliderPointerExit(){
            canClickOnCreatePanel = true;
        }

        /// <summary>
        /// A reference is looked up again only while it is null or its object has been destroyed,
        /// as Unity's bool conversion reports. The calls below match the parameters by name, not by
        /// position.
        /// </summary>
        void setButtons(bool playButt, bool reload, bool changeCamera, bool _save, bool viewPanel){
		    if(!ButtonChangeCamera){
			    ButtonChangeCamera = GameObject.Find("ButtonChangeCamera");
		    }
		    if(!ButtonCreateTrack){
			    ButtonCreateTrack = GameObject.Find("ButtonCreateTrack");
		    }
		    if(!ButtonReload){
			    ButtonReload = GameObject.Find("ButtonReload");
		    }
		    if(!ButtonSaveRailTrack){
			    ButtonSaveRailTrack = GameObject.Find("ButtonSaveRailTrack");
		    }
		    if(!ButtonViewStationController){
			    ButtonViewStationController = GameObject.Find("ButtonViewStationController");
		    }

            CommonStaticData.setButton(ButtonChangeCamera, changeCamera);
            CommonStaticData.setButton(ButtonCreateTrack, playButt);
            CommonStaticData.setButton(ButtonReload, reload);
            CommonStaticData.setButton(ButtonSaveRailTrack, _save);
            CommonStaticData.setButton(ButtonViewStationController, viewPanel);
        }
        /// <summary>
        /// The text is looked up once and cached. Each call shows its message and clears the text 6
        /// seconds later.
        /// </summary>
        void showMessage(string mess){
		    if(!TextMessageOnGameSettings){
			    TextMessageOnGameSettings = GameObject.Find("TextMessageOnGameSettings").GetComponent<Text>();
		    }
		    StartCoroutine(_showMessage(mess));
	    }
        IEnumerator _showMessage(string mess){
		    TextMessageOnGameSettings.text = mess;
		    yield return new WaitForSeconds(6);
		    TextMessageOnGameSettings.text = string.Empty;
	    }
    }
}
