/*
 * Cancel hides this object by deactivating it.
 */
using UnityEngine;

public class Item : MonoBehaviour
{
    public void Cancel()
    {
        gameObject.SetActive(false);
    }
}
