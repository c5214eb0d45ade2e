/*
 * A short-lived hit area that destroys triangles or strips their shields on contact, then removes
 * itself after 0.2 seconds.
 */
using UnityEngine;

public class HitBurst : MonoBehaviour
{
    void Start()
    {
        Destroy(this.gameObject, 0.2f);
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "triangle")
        {
            collision.GetComponent<TriangleController>().onTriangleDestory();
        }
        // A shielded triangle carries the shieldtri tag, so only its shield is removed and the
        // triangle survives.
        if (collision.tag == "shieldtri")
        {
            collision.GetComponent<TriangleController>().onShieldDestory();
        }
    }
}
