/*
 * Steers any collider tagged "ball" that stays inside this trigger toward this object's position,
 * and sets its speed to 0.02.
 */
using UnityEngine;
public class Attract : MonoBehaviour
{
    public int tagg;

    void Start()
    {
        tagg = 1;
    }

    void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.tag == "ball")
        {
            collision.GetComponent<Ball>().towards = transform.position;
            collision.GetComponent<Ball>().speed = 0.02f;
        }
    }

}
