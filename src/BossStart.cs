using UnityEngine;

/// <summary>
/// Shows the guide first; if BossGuide is false it skips straight to Pl.
/// </summary>
public class BossStart : MonoBehaviour
{
    public GameObject Pl;
    // Start is called before the first frame update
    void Start()
    {
        if (!GameSettings.Instance.BossGuide)
        {
            gameObject.SetActive(false);
            Pl.SetActive(true);
         }
    }

    /// <summary>
    /// Animation event at the end of the guide.
    /// </summary>
    public  void Event()
    {
        gameObject.SetActive(false);
        Pl.SetActive(true);
    }
}
