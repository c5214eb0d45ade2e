/*
 * Makes the Button on this object or on its nearest parent clickable again.
 */
using UnityEngine;
using UnityEngine.UI;
public class Cd : MonoBehaviour {

    public void Event()
    {
        GetComponentInParent<Button>().interactable = true;
    }
}
