/*
 * Envet deactivates the parent of this component's GameObject, hiding both.
 */
using UnityEngine;

    public class ArmFirework : MonoBehaviour
    {
    private void Envet()
    {
        transform.parent.gameObject.SetActive(false);
    }
}
