/*
 * On touching a Defences object it takes that tag and shows elecbomb; onEnd restores its elec tag
 * and hides its parent.
 */
using UnityEngine;

    public class BossElec : MonoBehaviour
    {
    public GameObject elecbomb;
    void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == "Defences")
        {
            gameObject.tag = "Defences";
            elecbomb.SetActive(true);
        }
    }
    void onEnd()
    {
        gameObject.tag = "elec";
        elecbomb.SetActive(false);
        transform.parent.gameObject.SetActive(false);
    }
}
