/*
 * Holds a track piece's path nodes and type flags. Awake sizes nodes by the number of bNode
 * components among the children and fills it with the children named "node (0)", "node (1)" and so
 * on, hiding each node's mesh. Each of those named children must exist and carry a MeshRenderer.
 */
using UnityEngine;
namespace GallaDex.TrackAndTrainFramework{
public class pathNodes : MonoBehaviour {
    public Transform[] nodes;
    public bool isRailSwitchBlock;
    public bool isRailSwitchBlockOneTwo;
    public bool isRailDoubleSimple;
    public bool isRailOverPassCross;
    public bool isRailEndBlock;
    public bool isRoadCrossBlock;
    public bool isRailStation;
    public float yValue;
    /// <summary>
    /// -1 is the default before an index is assigned.
    /// </summary>
    public int idx = -1;
    public BBRotateRailSwitch.SwitchState _nodeSwitchMode;
    void Awake() {
        bNode[] BoardHolders = GetComponentsInChildren < bNode > ();
        nodes = new Transform[BoardHolders.Length];
        for (int i = 0; i < BoardHolders.Length; ++i) {
            nodes[i] = transform.Find("node (" + i.ToString() + ")");
            nodes[i].GetComponent < MeshRenderer > ().enabled = false;
        }
    }
    void Start() {
    }
    public void setYValue(float YVal) {
        yValue = YVal;
    }

}
}
