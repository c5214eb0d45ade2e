/*
 * Closes a popup by deactivating its own object on Cancel.
 */
using UnityEngine;
using UnityEngine.UI;

public class Warnning : MonoBehaviour {

    public void Cancel()
    {
        gameObject.SetActive(false);
    }
}
