/*
 * Activates the assigned boss and switches on children 3 to 6 of the object named ReeVoo when
 * Event is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class BossChahua : MonoBehaviour
{
    public  GameObject Boss;
   public void Event()
    {
        Boss.SetActive(true);
        GameObject go = GameObject.Find("ReeVoo");
        for (int i = 0; i < 4; i++)
        {
            go.transform.GetChild(3 + i).gameObject.SetActive(true);
        }
    }
}
