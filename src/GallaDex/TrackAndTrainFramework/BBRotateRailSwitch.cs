/*
 * Toggles a track switch between straight and turning by firing Animator triggers and swapping the
 * sprite on a UI button to match. Start caches the Animator that the other methods here use, and
 * hides the control canvas when manual switching is off. The button handlers flip switchState and
 * pick the turn sprite by isInverseSwitch. goTurnSwitch and goStraightSwitch instead set a fixed
 * state and update the first Button under controlCanvas. When isOneTwoSwitch is set, Start and
 * both handlers do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GallaDex.TrackAndTrainFramework
{
    public class BBRotateRailSwitch : MonoBehaviour
    {

        public enum SwitchState { GoAhead, GoTurn };

        public bool isInverseSwitch;
        public bool useManualSwitching = true;
        public bool isOneTwoSwitch;

        [Header("Only For OneTwo Part")]
        public DataOnTrainBlock dataOnTrainBlock;
        public SwitchState switchState = SwitchState.GoAhead;
        public Sprite imageGoAhead;
        public Sprite imageGoTurn;
        public Sprite imageGoTurnInverse;
        public Canvas controlCanvas;
        private Animator anim;
        private int goTurnHash = Animator.StringToHash("goTurn");
        private int goStraightHash = Animator.StringToHash("goStraight");


        /// <summary>
        /// Pairs a switch state with the GameObject that sent it; nothing in this file builds one.
        /// </summary>
        public struct SwitchMessageStruct
        {
            public SwitchState switchState;
            public GameObject senderGameObject;
        }

        void Start()
        {
            if (isOneTwoSwitch) { 
            
            }
            else
            {
                anim = GetComponent<Animator>();
                if (!useManualSwitching)
                {
                    controlCanvas.enabled = false;
                }
            }

        }


        /// <summary>
        /// Expects the button's GameObject, which must carry an Image. From GoAhead it shows
        /// imageGoTurnInverse or imageGoTurn and triggers goTurn; from GoTurn it shows imageGoAhead
        /// and triggers goStraight.
        /// </summary>
        public void goyRailSwitchButton(GameObject _go)
        {
            if (isOneTwoSwitch) { 
            
            }
            else
            {
                switch (switchState)
                {
                    case SwitchState.GoAhead:
                        if (isInverseSwitch)
                        {
                            _go.GetComponent<Image>().sprite = imageGoTurnInverse;
                        }
                        else
                        {
                            _go.GetComponent<Image>().sprite = imageGoTurn;
                        }
                        switchState = SwitchState.GoTurn;
                        anim.SetTrigger(goTurnHash);
                        break;

                    case SwitchState.GoTurn:
                        _go.GetComponent<Image>().sprite = imageGoAhead;

                        anim.SetTrigger(goStraightHash);
                        switchState = SwitchState.GoAhead;
                        break;
                }
            }

        }

        /// <summary>
        /// Follows the same toggle as the one-argument overload, so a button press and a remote
        /// command leave the same state and sprite.
        /// </summary>
        public void goyRailSwitchButton(GameObject _go, bool isRemoteCommand)
        {
            if (isOneTwoSwitch)
            {

            }
            else
            {

                switch (switchState)
                {
                    case SwitchState.GoAhead:
                        if (isInverseSwitch)
                        {
                            _go.GetComponent<Image>().sprite = imageGoTurnInverse;
                        }
                        else
                        {
                            _go.GetComponent<Image>().sprite = imageGoTurn;
                        }
                        switchState = SwitchState.GoTurn;
                        anim.SetTrigger(goTurnHash);
                        break;

                    case SwitchState.GoTurn:
                        _go.GetComponent<Image>().sprite = imageGoAhead;

                        anim.SetTrigger(goStraightHash);
                        switchState = SwitchState.GoAhead;
                        break;
                }
            }
        }


        public void goTurnSwitch()
        {
            anim.SetTrigger(goTurnHash);
            switchState = SwitchState.GoTurn;
            // Sets the sprite on the first Button that GetComponentInChildren finds under
            // controlCanvas, so the canvas needs at least one Button below it.
            controlCanvas.GetComponentInChildren<Button>().gameObject.GetComponent<Image>().sprite = imageGoTurn;

        }

        public void goStraightSwitch()
        {
            anim.SetTrigger(goStraightHash);
            switchState = SwitchState.GoAhead;
            controlCanvas.GetComponentInChildren<Button>().gameObject.GetComponent<Image>().sprite = imageGoAhead;

        }



    }
}
