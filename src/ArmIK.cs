using UnityEngine;

    public class ArmIK : MonoBehaviour
    {
        public GameObject Arm;
    public ArmIK()
        {
        }

    /// <summary>
    /// Called by animation events; passes them on to the BossArm on Arm.
    /// </summary>
    public void Event ()
    {
        Arm.GetComponent<BossArm>().ChangeStateToTowards();
    }
    public void ondeceptiveEnd()
    {
        Arm.GetComponent<BossArm>().ondeceptiveEnd();
    }
   
}
