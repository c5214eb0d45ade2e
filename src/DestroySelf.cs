/*
 * Event deactivates the GameObject instead of destroying it, so it can be enabled again.
 */
using UnityEngine;

public class DestroySelf : MonoBehaviour
{
    public void Event()
    {
        gameObject.SetActive(false);

    }
}
