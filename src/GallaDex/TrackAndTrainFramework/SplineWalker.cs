/*
 * Moves one train car along chains of waypoint groups (pathNodes), each an ordered array of node
 * transforms, stepping toward one node per physics tick. The locomotor owns speed and canMove, and
 * wagons copy both from theLocomotor every FixedUpdate. When a group's last node is reached,
 * setNewNode finds the nearest "railSingleNode" on another block and picks the next group by block
 * kind: switch, double rail, overpass, crossing, station or end block. It reverses a group's node
 * order when the entry node is not "(0)". Station and end-block speed ramps run through
 * self-cancelling InvokeRepeating callbacks, and Start must fill _pathNodes and the tag caches
 * before movement.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;


namespace GallaDex.TrackAndTrainFramework
{
	public class SplineWalker : MonoBehaviour {

		public GameObject cameraOnBoard;

		public Animator[] trainWheelsAnimations;

		bool useBBPath=true;

		[HideInInspector]
		public bool canMove;


		[HideInInspector]
		public int currentWayPoint=1;

		[HideInInspector]
		public int currentPathNode;


		[HideInInspector]
		public float speed=4;


		/// <summary>
		/// Seconds the train stands at a station with speed 0 before restartFromStation starts
		/// ramping back up.
		/// </summary>
		public float trainTimeToStopAtStation = 20;

		[HideInInspector]
		public pathNodes[] _pathNodes;

		[HideInInspector]
		public GameObject[] _pathNodesGO;


		Transform targetWayPoint;


		public bool isLocomotor = false;

		public bool isLastVagon = false;

		[HideInInspector]
		public bool locomotorHasVagons;


		public GameObject theLocomotor;

		[HideInInspector]
		public List<GameObject> allLocomotorVagonsList = new List<GameObject>();



		GameObject[] allNodes;
		GameObject[] allRailBlock;

		[HideInInspector]
		public BBTrainSoundController soundController;

		[HideInInspector]
		public bool m_updateStationPanel;


		bool UseFollowWagons;

		public bool useAntiCollisionSystem = true;

		public pathNodes startingPathNodes;  


		CharacterController cc;

		[HideInInspector]
		public BBRailBarriersController tmpBarrierController;

		/// <summary>
		/// Cruising speed that restartFromStation ramps back to. It is captured in Start and again
		/// on each station entry.
		/// </summary>
		float oldSpeed;

		GameObject _gameController;


		IEnumerator Start() {
			// The CharacterController is added at runtime with its center lifted one unit.
			cc = gameObject.AddComponent<CharacterController>();
			cc.center = new Vector3(0,1,0);
			cc.slopeLimit = 70.0f;


			if (useBBPath) {
				allNodes = GameObject.FindGameObjectsWithTag("railSingleNode");
				allRailBlock = GameObject.FindGameObjectsWithTag("railBlock");


				if (isLocomotor) {

					// idx is written here only by the locomotor. The wagon branch below only reads
					// it through startingPathNodes.idx.
					_pathNodes = new pathNodes[_pathNodesGO.Length];

					Debug.Log(_pathNodesGO.Length + " : locomotor direction : " + transform.forward + " ---------->> " + "currentPathNode : " + currentPathNode + " _pathNodes.Length : " + _pathNodes.Length);
					for (int i = 0; i < _pathNodes.Length; i++) {
						_pathNodes[i] = _pathNodesGO[i].GetComponentInChildren<pathNodes>();
					}

					for (int i = 0; i < _pathNodes.Length; i++) {
						_pathNodes[i].idx = i;
					}

					currentPathNode = startingPathNodes.idx;

					// If the direction to the starting group's third node matches the train's
					// forward (squared difference below 0.0005), the order is kept. Otherwise the
					// group is reversed so that waypoint 2 lies ahead.
					Vector3 buffer = startingPathNodes.nodes[2].transform.position - transform.position;
					float bufferMag = buffer.magnitude;
					Vector3 normDiff = buffer / bufferMag;
					if (V3Equal(normDiff, transform.forward)) {
						
					} else {
						checkForNodesOrder(_pathNodes[currentPathNode]);
					}

					currentWayPoint = 2;


					oldSpeed = speed;

					soundController = GetComponent<BBTrainSoundController>();
					// Background sound starts only if the inspector speed is positive, so a train
					// placed with speed 0 starts silent.
					if (speed > 0) {
						soundController.setBackgroundSound(true);
					} else {
						soundController.setBackgroundSound(false);                
					}
				} else {


					_pathNodes = new pathNodes[_pathNodesGO.Length];
					for (int i = 0; i < _pathNodes.Length; i++) {
						_pathNodes[i] = _pathNodesGO[i].GetComponentInChildren<pathNodes>();
					}

					currentWayPoint = 2;
					currentPathNode = startingPathNodes.idx;
					// The wagon takes the locomotor's speed and is unparented so it moves on its
					// own in world space.
					speed = theLocomotor.GetComponent<SplineWalker>().speed;
					transform.SetParent(null);


				}
			}
			yield break;
		}

		public bool V3Equal(Vector3 a, Vector3 b) 
		{
			// A squared-distance tolerance of 0.0005 means the vectors match within about 0.022
			// units.
			return Vector3.SqrMagnitude(a - b) < 0.0005f;
		}


		void FixedUpdate() {
			if (UseFollowWagons == true && isLocomotor == false) {
				return;
			}

			if (isLocomotor == true) {
				if (useAntiCollisionSystem) {
					RaycastHit hit;

					// The ray probes 30 units ahead. Hitting a Player or trainVagon stops the
					// locomotor, hitting anything else leaves canMove unchanged, and hitting
					// nothing lets it move again.
					if (Physics.Raycast(transform.position, transform.forward, out hit, 30)) {
						if (hit.transform.tag == "Player" || hit.transform.tag == "trainVagon") {
							OnColliding();
						}
					} else {
						OnNotColliding();                
					}
				}
			} else {


				// Wagons mirror the locomotor every tick, so stops and speed ramps reach the whole
				// train.
				speed = theLocomotor.GetComponent<SplineWalker>().speed;
				canMove = theLocomotor.GetComponent<SplineWalker>().canMove;
			}

			if (useBBPath) {
				if (_pathNodes.Length > 0) {
					// Any exception while reading the path is logged with the group index and
					// stops this car. For a wagon, the next tick copies canMove from the locomotor
					// again.
					try {
						
						
						if (canMove == false || _pathNodes[currentPathNode] == null) {
							return;
						}
						targetWayPoint = _pathNodes[currentPathNode].nodes[currentWayPoint].transform;
						_move();
					} catch (System.Exception e) {
						print(e.ToString() + " : " + currentPathNode);
						canMove = false;
					}

				}
			}
		}

	

		void OnColliding() {

			canMove = false;

			soundController.setBackgroundSound(false);
			setWheelAnimations(false);

		}

		void OnNotColliding() {
			// Sound and wheels restart only when resuming from a stop with positive speed. canMove
			// itself is set true on every clear tick.
			if (canMove == false && speed > 0) {
				soundController.setBackgroundSound(true);
				setWheelAnimations(true);
			}
			canMove = true;                

		}


		void _move() 
		{
			if (!targetWayPoint) {
				return;
			}

			// In FixedUpdate, deltaTime is the fixed step. At speed 4 and a 0.02 s step, rotation
			// blends 2% and position advances 0.08 units per tick. MoveTowards never overshoots,
			// so the car lands exactly on the waypoint and the equality test below can succeed.
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(targetWayPoint.position - transform.position), (speed/4) * Time.deltaTime);
			transform.position = Vector3.MoveTowards (transform.position, targetWayPoint.position, speed * Time.deltaTime);

			if (transform.position == targetWayPoint.position) {
				currentWayPoint++;


				// Passing the last index ends the group. setNewNode has no yield before yield
				// break, so it completes within this call.
				if (currentWayPoint == _pathNodes[currentPathNode].nodes.Length ) {                
					StartCoroutine (setNewNode ());
				} else {
					targetWayPoint = _pathNodes[currentPathNode].nodes[currentWayPoint].transform;


					if (isLocomotor && m_updateStationPanel) {
						// Reports the root name of the block holding the next waypoint.
						updateStationPanel(targetWayPoint.root.name);
					}
				}
			} 
		}


		/// <summary>
		/// Runs every 0.01 s and removes 0.01 each time, so from the speed of 10 set on entry it
		/// takes about 1000 calls, roughly 10 s. It then clamps to 0, plays the doors and asks
		/// GameController to run checkForGameOver.
		/// </summary>
		void stopTrainOnBlockBarrier() {
			speed -= 0.01f;
			if (speed < 0) {
				speed = 0;
				CancelInvoke("stopTrainOnBlockBarrier");
				soundController.setBackgroundSound(false);
				soundController.playDoors();

				if (_gameController == null) {
					_gameController = GameObject.FindGameObjectWithTag("GameController");
				}
				if (_gameController != null) {
					_gameController.SendMessage("checkForGameOver", SendMessageOptions.DontRequireReceiver);                
				}
			}

		}

		/// <summary>
		/// Adds 0.2 every 0.1 s. With oldSpeed 20 that is 100 calls, about 10 s, then speed is
		/// clamped back to oldSpeed and the repeat cancelled.
		/// </summary>
		void restartFromStation() {
			speed += 0.2f;
			if (speed >= oldSpeed) {
				CancelInvoke("restartFromStation");
				speed = oldSpeed;
			}
			if (!soundController._audioBackground.isPlaying) {
				soundController.setBackgroundSound(true);
			}
			setWheelAnimations(true);



		}

		/// <summary>
		/// Takes 0.1 off every 0.1 s. From 10 it reaches below 0 after about 101 calls, then
		/// schedules restartFromStation to begin after trainTimeToStopAtStation seconds.
		/// </summary>
		void stationController() {
			speed -= 0.1f;
			if (speed < 0) {

				CancelInvoke("stationController");
				speed = 0;

				InvokeRepeating("restartFromStation", trainTimeToStopAtStation, 0.1f);

				soundController.playDoors();
			}

		}

		IEnumerator setNewNode() {

			// Looks for the nearest node on a different block to the waypoint just reached, then
			// gathers every pathNodes group under that block's root. More than one group means a
			// block with several routes.
			GameObject newPathNodeGO_ = getClosestNodeFromLastBNode(targetWayPoint.gameObject);
			pathNodes[] pathNodes_ = newPathNodeGO_.transform.root.GetComponentsInChildren<pathNodes>();

			if (pathNodes_.Length > 1) 
			{
				if (pathNodes_[0].isRailSwitchBlockOneTwo || pathNodes_[0].isRailDoubleSimple || pathNodes_[0].isRailOverPassCross) 
				{
					if (pathNodes_[0].isRailSwitchBlockOneTwo) 
					{

						pathNodes uno = null;
						pathNodes due = null;
						bNode bNodeMain = newPathNodeGO_.GetComponent<bNode>();
						// The two routes are told apart by "_DX" in the group name, and
						// DataOnTrainBlock.oneTwoState selects one. resetNode_1 is true when the
						// route's first node is over 10 units from the train. For example, at 12
						// units the train is at the far end and the route is reversed.
						if (bNodeMain.switchBlockSwitchSideType == bNode.SwitchBlockSwitchSideType.switchSideOneTwo) 
						{
							DataOnTrainBlock dataOn = pathNodes_[0].transform.root.GetComponent<DataOnTrainBlock>();
							foreach (pathNodes paths_ in pathNodes_) 
							{
								if (paths_.gameObject.name.Contains("_DX")) 
								{
									uno = paths_;
								} 
								else 
								{
									due = paths_;
								} 
							}

							if (dataOn.oneTwoState == DataOnTrainBlock.OneTwoState.oneTwoStateGoDX) {

								bool resetNode_1 = ((uno.nodes[0].transform.position - transform.position).magnitude > 10);

								currentPathNode = uno.idx;
								if (newPathNodeGO_.name.Contains("(0)")) 
								{
									if (resetNode_1) {
										checkForNodesOrder(uno);                                
									}
								} 
								else 
								{
									if (resetNode_1) {
										checkForNodesOrder(uno);                                
									}
								}
							} else {                            
								bool resetNode_1 = ((due.nodes[0].transform.position - transform.position).magnitude > 10);
								currentPathNode = due.idx;
								if (newPathNodeGO_.name.Contains("(0)")) 
								{
									if (resetNode_1) {
										checkForNodesOrder(due); 
									} 
								} else { 
									checkForNodesOrder(due); 
								} 
							}
						}

						// For the Alone variants, the route is fixed by the entered node's own
						// group name rather than by block state.
						if (bNodeMain.switchBlockSwitchSideType == bNode.SwitchBlockSwitchSideType.OneTwoAloneSX || bNodeMain.switchBlockSwitchSideType == bNode.SwitchBlockSwitchSideType.OneTwoAloneDX) 
						{
							foreach (pathNodes paths_ in pathNodes_) 
							{
								if (paths_.gameObject.name.Contains("_DX")) 
								{
									uno = paths_;
								} else {
									due = paths_;
								}
							}
							if (bNodeMain.myPathNodes.gameObject.name.Contains("_DX")) {
								currentPathNode = uno.idx;
								if (newPathNodeGO_.name.Contains("(0)")) 
								{
								} 
								else 
								{
									checkForNodesOrder(uno);
								}
							} else {
								currentPathNode = due.idx;
								if (newPathNodeGO_.name.Contains("(0)")) 
								{
								} 
								else 
								{
									checkForNodesOrder(due);
								}
							}
						}


						// An end block sets speed to 10 and then ramps it to 0 through
						// stopTrainOnBlockBarrier.
						if (pathNodes_[0].isRailEndBlock && isLocomotor) 
						{

							soundController.playStopping();

							speed = 10;
							InvokeRepeating("stopTrainOnBlockBarrier", 0.01f, 0.01f);

						}


					} else {
						// Double and overpass blocks continue on the group owning the entered
						// node.
						if (pathNodes_[0].isRailDoubleSimple) {
							currentPathNode = newPathNodeGO_.GetComponent<bNode>().myPathNodes.idx;
							if (newPathNodeGO_.name.Contains("(0)")) 
							{
							} 
							else 
							{
								checkForNodesOrder(newPathNodeGO_.GetComponent<bNode>().myPathNodes);
							}                       
						}
						if (pathNodes_[0].isRailOverPassCross) {

							Debug.Log(newPathNodeGO_.GetComponent<bNode>().myPathNodes.gameObject.name + " : **** isRailOverPassCross *** == true >>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>> : "
								+ gameObject.name 
								+ "/--next-----newPathNodeGO.name-------------> : " + newPathNodeGO_.name + " pathNodes_.Length : " + pathNodes_.Length
							);

							currentPathNode = newPathNodeGO_.GetComponent<bNode>().myPathNodes.idx;
							if (newPathNodeGO_.name.Contains("(0)")) {
							} else {
								checkForNodesOrder(newPathNodeGO_.GetComponent<bNode>().myPathNodes);
							}
						}
					}
				} else 
				{


					// Remaining multi-route blocks are crossings and rotating switches. Their
					// groups are sorted by _nodeSwitchMode into straight and turning.
					pathNodes goTurn = null;
					pathNodes goStrait = null;

					foreach(pathNodes pNodes in pathNodes_) 
					{
						if (pNodes._nodeSwitchMode == BBRotateRailSwitch.SwitchState.GoAhead) 
						{
							goStrait = pNodes;
						}
						if (pNodes._nodeSwitchMode == BBRotateRailSwitch.SwitchState.GoTurn) 
						{
							goTurn = pNodes;
						}
					}

					BBRotateRailSwitch controller_ = newPathNodeGO_.transform.root.GetComponentInChildren<BBRotateRailSwitch>();
					switch(newPathNodeGO_.GetComponent<bNode>().switchBlockSwitchSideType) 
					{
					// A crossing picks the "Oriz" or "Vert" group by the entered node's
					// crossStrightRailDirection, and the locomotor sounds the horn.
					case bNode.SwitchBlockSwitchSideType.none:
						switch (newPathNodeGO_.GetComponent<bNode>().crossStrightRailDirection) 
						{
						case bNode.CrossStrightRailDirection.Horizontal:

							foreach (pathNodes pNodes in pathNodes_) 
							{
								if (pNodes.gameObject.name.Contains("Oriz")) 
								{
									goStrait = pNodes;
								}
							}
							currentPathNode = goStrait.idx;
							if (newPathNodeGO_.name.Contains("(0)")) 
							{
							} 
							else 
							{
								checkForNodesOrder(goStrait);
							}

							if (isLocomotor) {
								soundController.playHorn();
							}
							break;
						case bNode.CrossStrightRailDirection.Vertical:
							foreach (pathNodes pNodes in pathNodes_) 
							{
								if (pNodes.gameObject.name.Contains("Vert")) 
								{
									goStrait = pNodes;
								}
							}
							currentPathNode = goStrait.idx;
							if (newPathNodeGO_.name.Contains("(0)")) 
							{
							} 
							else 
							{
								checkForNodesOrder(goStrait);
							}
							if (isLocomotor) {
								soundController.playHorn();
							}
							break;
						}
						break;
					// A rotating switch follows the BBRotateRailSwitch state. When entered away
					// from node "(0)", both groups are reversed together.
					case bNode.SwitchBlockSwitchSideType.switchSide:

						switch (controller_.switchState) 
						{
						case BBRotateRailSwitch.SwitchState.GoAhead:
							currentPathNode = goStrait.idx;
							if (newPathNodeGO_.name.Contains("(0)")) 
							{
							} 
							else 
							{
								checkForNodesOrder(goStrait);
								checkForNodesOrder(goTurn);
							}
							break;
						case BBRotateRailSwitch.SwitchState.GoTurn:
							currentPathNode = goTurn.idx;
							if (newPathNodeGO_.name.Contains("(0)")) 
							{
							} 
							else 
							{
								checkForNodesOrder(goStrait);
								checkForNodesOrder(goTurn);
							}
							break;
						}
						break;
					// Entering an aloneStraight or aloneTurn node forces the switch controller to
					// the matching position.
					case bNode.SwitchBlockSwitchSideType.aloneStraight:
						if (newPathNodeGO_.transform.name.Contains("(0)")) 
						{
						} 
						else 
						{
							checkForNodesOrder(goStrait);
							checkForNodesOrder(goTurn);
						}
						currentPathNode = goStrait.idx;
						controller_.goStraightSwitch();
						break;
					case bNode.SwitchBlockSwitchSideType.aloneTurn:
						if (newPathNodeGO_.transform.name.Contains("(0)")) 
						{
						} 
						else 
						{
							checkForNodesOrder(goTurn);
							checkForNodesOrder(goStrait);
						}
						currentPathNode = goTurn.idx;
						controller_.goTurnSwitch();
						break;
					}
				}
			} 
			else 
			{
				
				// For single-route blocks, only the locomotor triggers the tunnel message,
				// road-crossing barriers, station stops and end-block braking.
				if (isLocomotor) {
					Debug.Log("********************************** - " + newPathNodeGO_.name + " - *********************************");
					if (newPathNodeGO_.transform.root.name.Contains("tunnel")) {
						if (_gameController == null) {
							_gameController = GameObject.FindGameObjectWithTag("GameController");
						}
						_gameController.SendMessage("gotCameraOnBoardOnTunnel", SendMessageOptions.DontRequireReceiver);
					}
					if (newPathNodeGO_.transform.root.GetComponentInChildren<pathNodes>().isRoadCrossBlock) {
						tmpBarrierController = newPathNodeGO_.transform.root.GetComponent<BBRailBarriersController>();
						tmpBarrierController.animateBarrier(locomotorHasVagons);
						soundController.playHorn();
					}

					// The IsInvoking guard keeps a second station ramp from starting while one is
					// running. Speed is then forced to 10, so every station stop slows down over
					// the same time.
					if (newPathNodeGO_.transform.root.GetComponentInChildren<pathNodes>().isRailStation && !IsInvoking("stationController")) {

						oldSpeed = speed;
						speed = 10;
						InvokeRepeating("stationController", 0.1f, 0.1f);
						soundController.setBackgroundSound(false);
						setWheelAnimations(false);
						soundController._audioBackground.PlayOneShot(soundController.hornClip);
						soundController.playStopping();
					}

					if (newPathNodeGO_.transform.root.GetComponentInChildren<pathNodes>().isRailEndBlock) {
						soundController.playStopping();
						speed = 10;
						InvokeRepeating("stopTrainOnBlockBarrier", 0.01f, 0.01f);
					}
				}

				// A node name other than "(0)" means the train entered at the far end, so the
				// group is reversed before use.
				if (newPathNodeGO_.name.Contains("(0)")) 
				{
					currentPathNode = pathNodes_[0].idx;
				} else {
					checkForNodesOrder(pathNodes_[0]);
					currentPathNode = pathNodes_[0].idx;
				}
			}

			// Moving restarts at the new group's first node.
			currentWayPoint = 0;
			canMove = true;

			yield break;
		}

		void stopMove() {        
			canMove = false;
		}

		/// <summary>
		/// Returns the root of the nearest other group in _pathNodes by squared distance from the
		/// train, or null if there is no other group.
		/// </summary>
		GameObject FindClosesRailBlock()
		{
			GameObject closest = null;
			float distance = Mathf.Infinity;
			Vector3 position = transform.position;
			foreach (pathNodes go in _pathNodes)
			{

				if ((go.idx != currentPathNode) ) {

					Vector3 diff = go.transform.root.position - position;
					float curDistance = diff.sqrMagnitude;

					if (curDistance < distance)
					{
						closest = go.transform.root.gameObject;
						distance = curDistance;
					}
				} 
			}
			return closest;
		}


		/// <summary>
		/// Reverses the group's node array and renames each node "node (i)" by its new position.
		/// For example, A B C D becomes D C B A named node (0) to node (3). The "(0)" tests in
		/// setNewNode depend on these names. The group's idx is preserved.
		/// </summary>
		void checkForNodesOrder(pathNodes pathNodesRoot) {
			int arraySize = pathNodesRoot.nodes.Length -1;
			int nodeIdx = pathNodesRoot.idx;
			Transform[] tmpTransforms = pathNodesRoot.nodes;

			pathNodesRoot.nodes = new Transform[tmpTransforms.Length];
			pathNodesRoot.idx = nodeIdx;

			for (int i = 0; i < tmpTransforms.Length; i++) {
				pathNodesRoot.nodes[i] = tmpTransforms[arraySize];
				pathNodesRoot.nodes[i].gameObject.GetComponent<bNode>().switchBlockSwitchSideType = tmpTransforms[arraySize].gameObject.GetComponent<bNode>().switchBlockSwitchSideType;
				pathNodesRoot.nodes[i].name = "node (" + i.ToString() + ")";
				arraySize--;
			}

		}


		/// <summary>
		/// Returns the railBlock nearest to the train whose name differs from the root of _node, or
		/// null if there is none.
		/// </summary>
		GameObject getClosestBlockFromLastBNode(GameObject _node)
		{
			GameObject closest = null;
			float distance = Mathf.Infinity;
			Vector3 position = transform.position;
			foreach (GameObject go in allRailBlock)
			{
				if (go.name == _node.transform.root.gameObject.name) {
					continue;
				}
				Vector3 diff = go.transform.position - position;
				float curDistance = diff.sqrMagnitude;
				if (curDistance < distance)
				{
					closest = go;
					distance = curDistance;
				}
			}
			return closest;
		}
		/// <summary>
		/// Distance is measured from _node, not from the train. Nodes sharing _node's root name are
		/// skipped, so the result lies on a neighbouring block. It returns null if none qualifies.
		/// </summary>
		GameObject getClosestNodeFromLastBNode(GameObject _node)
		{
			GameObject closest = null;
			float distance = Mathf.Infinity;
			foreach (GameObject go in allNodes)
			{
				if (_node == null || go == null) {
					continue;
				}
				Vector3 diff = _node.transform.position - go.transform.position;
				float curDistance = diff.sqrMagnitude;

				if (_node == go || _node.transform.root.name == go.transform.root.name) {
					continue;
				}

				if (curDistance < distance)
				{
					closest = go;
					distance = curDistance;
				}
			}
			return closest;
		}

		/// <summary>
		/// The block name must contain an underscore, since the destination is the second '_'
		/// segment. For example, "block_Town_1" sends "TrainName#Town".
		/// </summary>
		void updateStationPanel(string blockName) {
			
			if (_gameController == null) {
				_gameController = GameObject.FindGameObjectWithTag("GameController");
			}
				

			string[] blockSplit = blockName.Split('_');
			string strDestination = blockSplit[1];
			_gameController.SendMessage ("gotTrainChangeRailBlock", gameObject.name + "#" + strDestination, SendMessageOptions.DontRequireReceiver);
		}



		/// <summary>
		/// Wheel animators run at speed 5 or are frozen at 0. An empty array changes nothing.
		/// </summary>
		public void setWheelAnimations(bool wantAnimate) {
			
			if (trainWheelsAnimations.Length > 0) {
				foreach (Animator anim in trainWheelsAnimations) {
					if (wantAnimate) {
						anim.speed = 5.0f;
					} else {                    
						anim.speed = 0.0f;
					}
				}
			}

		}




		bool canChangeSpeed=true;
		/// <summary>
		/// Called two seconds after a speed change to unlock the next one.
		/// </summary>
		void freeChangeSpeed() {
			canChangeSpeed = true;
		}


		/// <summary>
		/// Allows one change every two seconds. Up adds 5 while speed is below 55. Down subtracts 5
		/// and clamps at 0, so 3 becomes 0 and sound and wheels stop.
		/// </summary>
		public void changeSpeedController(bool speedUP) {
			if (canChangeSpeed == false) {
				return;
			}
			canChangeSpeed = false;
			Invoke("freeChangeSpeed", 2);

			if (speedUP) {
				if (speed < 55) {
					speed += 5;
				}
				// One step up from 0 gives 5, which already starts sound and wheels.
				if (speed > 0) {
					soundController.setBackgroundSound(true);
					setWheelAnimations(true);
				}
			} else {
				if (speed >= 0) {
					speed -= 5;
				} 
				if ( speed <= 0) {
					speed = 0;

					soundController.setBackgroundSound(false);
					setWheelAnimations(false);

				}   
			}
		}

	}

}
