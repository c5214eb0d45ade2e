/*
 * Relays animation events: two forward to the arm's gun callbacks, one shows Final01, and one
 * shows End only when isjudge is set.
 */
using UnityEngine;

public class BossHand : MonoBehaviour
{
    public GameObject Arm;
    public GameObject Final01;
    public GameObject End;
    public bool isjudge;
 
    private void on04End()
    {
        Arm.GetComponent<BossArm>().onGunCloseEnd();
    }
    private void on05End()
    {
        Arm.GetComponent<BossArm>().onGunFireEnd();
    }
    private void on06End()
    {
        Final01.SetActive(true);
    }
    private void on07End()
    {
        if (isjudge)
        {
            End.SetActive(true);
        }
    }
}
