/*
 * Clicking hides this object and shows the HappyEnding UI.
 */
using UnityEngine;

    public class BossEnd : MonoBehaviour
    {
    public void onclick()
    {
        gameObject.SetActive(false);
        HappyEnding hp = Singleton<UIManager>.Instance.GetUI<HappyEnding>();
        hp.Appear();
    }
}
