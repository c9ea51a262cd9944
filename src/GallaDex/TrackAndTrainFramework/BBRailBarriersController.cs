/*
 * Lowers two barrier animators together and raises them again after a delay. animateBarrier fires
 * both down triggers at once, marks the state down, and uses Unity's Invoke to call upBarrier by
 * name after 5 seconds when hasWagon is true, or after 3 seconds otherwise.
 */
using UnityEngine;

namespace GallaDex.TrackAndTrainFramework
{
    public class BBRailBarriersController : MonoBehaviour
    {

        public enum BarrierState { isUp, isDown };

        public BarrierState barrierState = BarrierState.isUp;

        public Animator barrierAnim_1;
        public Animator barrierAnim_2;

        private int goUp_1_Hash = Animator.StringToHash("goUp");
        private int goDown_1_Hash = Animator.StringToHash("goDown");
        private int goUp_2_Hash = Animator.StringToHash("goUp");
        private int goDown_2_Hash = Animator.StringToHash("goDown");


        /// <summary>
        /// Raises the barriers only while the state is down, so if animateBarrier was called twice,
        /// the first pending call raises them and any later one does nothing.
        /// </summary>
        void upBarrier()
        {
            if (barrierState == BarrierState.isDown)
            {
                barrierAnim_1.SetTrigger(goUp_1_Hash);
                barrierAnim_2.SetTrigger(goUp_2_Hash);
                barrierState = BarrierState.isUp;
            }

        }

        public void animateBarrier(bool hasWagon)
        {
            barrierAnim_1.SetTrigger(goDown_1_Hash);
            barrierAnim_2.SetTrigger(goDown_2_Hash);
            barrierState = BarrierState.isDown;
            if (hasWagon)
            {
                Invoke("upBarrier", 5);
            }
            else
            {
                Invoke("upBarrier", 3);
            }

        }



    }

}
