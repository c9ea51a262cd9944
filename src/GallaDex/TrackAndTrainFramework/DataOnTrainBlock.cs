/*
 * Drives a train block's two-way switch: two animators take opposite open and close triggers
 * depending on whether the state is the DX or SX direction. Start sets up the switch only when the
 * block is flagged as a double-to-one controller: it takes the first child Button as the switch
 * and puts the block into the DX state. Each call to gotChangeOneTwoSwitch flips the state, swaps
 * the animator triggers and updates two sprites. One is on the switch button; the other is on a
 * scene object reached by name under "baseStationController", and which image it gets depends on
 * directionCodeOneTwo.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GallaDex.TrackAndTrainFramework
{
    public class DataOnTrainBlock : MonoBehaviour
    {
        /////Double Train To One Controller//////////////////////
        public enum OneTwoState { oneTwoStateGoDX, oneTwoStateGoSX }
        /// <summary>
        /// Current switch direction; gotChangeOneTwoSwitch reads it to decide which way to flip.
        /// </summary>
        public OneTwoState oneTwoState;
        /// <summary>
        /// Start does the switch setup only when this is true.
        /// </summary>
        public bool isDoubleToOneController;
        [HideInInspector]
        public Transform switchButton; //SwitchButton for train double->one mode
        public GameObject basePlane;
        public Transform powerPole;
        public GameObject bolts;
        public bool isTrainContainer;
        public GameObject locomotor;
        public GameObject[] wagons;
        /// <summary>
        /// Trigger names are hashed once per instance, so the SetTrigger calls do not convert
        /// strings each time.
        /// </summary>
        int goOpenHash = Animator.StringToHash("open");
        int goCloseHash = Animator.StringToHash("close");
        public Animator DX_Anim;
        public Animator SX_Anim;

        public Sprite OneTwoImageDXVert;
        public Sprite OneTwoImageSXVert;
        public Sprite OneTwoImageDXHoriz;
        public Sprite OneTwoImageSXHoriz;
        [HideInInspector]
        public int directionCodeOneTwo;
        [HideInInspector]
        public int oneTwoPositionIdx;
        /////////////////////////////////////////////////////////

        void Start()
        {
            if (isDoubleToOneController)
            {
                // Takes the first Button found on this object or its children.
                switchButton = gameObject.GetComponentInChildren<Button>().transform;
                oneTwoState = OneTwoState.oneTwoStateGoDX;
                switchButton.GetComponent<Image>().sprite = OneTwoImageDXHoriz;
                // Sets the starting animator triggers to match the DX state.
                goDX();
            }
        }

        void goDX()
        {

            // DX closes and SX opens; goSX sends the reverse pair.
            DX_Anim.SetTrigger(goCloseHash);
            SX_Anim.SetTrigger(goOpenHash);
            oneTwoState = OneTwoState.oneTwoStateGoDX;
        }

        void goSX()
        {
            DX_Anim.SetTrigger(goOpenHash);
            SX_Anim.SetTrigger(goCloseHash);
            oneTwoState = OneTwoState.oneTwoStateGoSX;
        }

        public void gotChangeOneTwoSwitch()
        {
            // Looked up by name on every call, so the scene needs an object with exactly this
            // name, with child "base(N)" holding "New Sprite (1)".
            GameObject baseStationController = GameObject.Find("baseStationController");

            switch (oneTwoState)
            {
                case OneTwoState.oneTwoStateGoDX:
                    goSX();
                    oneTwoState = OneTwoState.oneTwoStateGoSX;
                    // The button always gets a horizontal image, but the base sprite varies.
                    // Example: code 1 flipping to SX gives the button SX horizontal and the base
                    // SX vertical, while codes 0 and 3 give the base a DX image.
                    if (directionCodeOneTwo == 0)
                    {
                        switchButton.GetComponent<Image>().sprite = OneTwoImageSXHoriz;
                        baseStationController.transform.Find("base(" + oneTwoPositionIdx + ")").Find("New Sprite (1)").GetComponent<SpriteRenderer>().sprite = OneTwoImageDXHoriz;
                    }
                    if (directionCodeOneTwo == 1)
                    {
                        switchButton.GetComponent<Image>().sprite = OneTwoImageSXHoriz;
                        baseStationController.transform.Find("base(" + oneTwoPositionIdx + ")").Find("New Sprite (1)").GetComponent<SpriteRenderer>().sprite = OneTwoImageSXVert;
                    }
                    if (directionCodeOneTwo == 2)
                    {
                        switchButton.GetComponent<Image>().sprite = OneTwoImageSXHoriz;
                        baseStationController.transform.Find("base(" + oneTwoPositionIdx + ")").Find("New Sprite (1)").GetComponent<SpriteRenderer>().sprite = OneTwoImageSXHoriz;
                    }
                    if (directionCodeOneTwo == 3)
                    {
                        switchButton.GetComponent<Image>().sprite = OneTwoImageSXHoriz;
                        baseStationController.transform.Find("base(" + oneTwoPositionIdx + ")").Find("New Sprite (1)").GetComponent<SpriteRenderer>().sprite = OneTwoImageDXVert;
                    }
                    break;
                case OneTwoState.oneTwoStateGoSX:
                    // Mirrors the first case: the button shows DX horizontal, and each code gives
                    // the base the counterpart of its image from the other branch.
                    goDX();
                    oneTwoState = OneTwoState.oneTwoStateGoDX;
                    if (directionCodeOneTwo == 0)
                    {
                        switchButton.GetComponent<Image>().sprite = OneTwoImageDXHoriz;
                        baseStationController.transform.Find("base(" + oneTwoPositionIdx + ")").Find("New Sprite (1)").GetComponent<SpriteRenderer>().sprite = OneTwoImageSXHoriz;
                    }
                    if (directionCodeOneTwo == 1)
                    {
                        switchButton.GetComponent<Image>().sprite = OneTwoImageDXHoriz;
                        baseStationController.transform.Find("base(" + oneTwoPositionIdx + ")").Find("New Sprite (1)").GetComponent<SpriteRenderer>().sprite = OneTwoImageDXVert;
                    }
                    if (directionCodeOneTwo == 2)
                    {
                        switchButton.GetComponent<Image>().sprite = OneTwoImageDXHoriz;
                        baseStationController.transform.Find("base(" + oneTwoPositionIdx + ")").Find("New Sprite (1)").GetComponent<SpriteRenderer>().sprite = OneTwoImageDXHoriz;
                    }
                    if (directionCodeOneTwo == 3)
                    {
                        switchButton.GetComponent<Image>().sprite = OneTwoImageDXHoriz;
                        baseStationController.transform.Find("base(" + oneTwoPositionIdx + ")").Find("New Sprite (1)").GetComponent<SpriteRenderer>().sprite = OneTwoImageSXVert;
                    }
                    break;
            }

        }
    }
}
