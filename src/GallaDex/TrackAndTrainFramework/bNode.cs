/*
 * Unity component that marks a node with two enum kinds, both none by default, and holds a
 * pathNodes reference.
 */
using UnityEngine;

namespace GallaDex.TrackAndTrainFramework
{
		public class bNode : MonoBehaviour {

		public enum SwitchBlockSwitchSideType
        {
            none = 0,
            aloneTurn,
            aloneStraight,
            switchSide,
            switchSideOneTwo,
			OneTwoAloneDX,
			OneTwoAloneSX
        };

        public enum CrossStrightRailDirection
        {
            none = 0,
            Horizontal,
            Vertical
        };

		public SwitchBlockSwitchSideType switchBlockSwitchSideType = SwitchBlockSwitchSideType.none;
		public CrossStrightRailDirection crossStrightRailDirection = CrossStrightRailDirection.none;
		public pathNodes myPathNodes;
	}
}
