/*
 * Forwards Event and ondeceptiveEnd to the BossArm component on Arm; Event starts the arm's move
 * toward its target.
 */
using UnityEngine;

    public class ArmIK : MonoBehaviour
    {
        public GameObject Arm;
    public void Event ()
    {
        Arm.GetComponent<BossArm>().ChangeStateToTowards();
    }
    public void ondeceptiveEnd()
    {
        Arm.GetComponent<BossArm>().ondeceptiveEnd();
    }
   
}
