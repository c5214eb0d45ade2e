/*
 * When an ordinary ball touches this burst, a black ball is spawned at its position and added to
 * GameManager's list, and the touched ball explodes.
 */
using UnityEngine;

public class FlashBurst : MonoBehaviour
{
    public Ball blackball;
    // Use this for initialization
    void Start()
    {
        // Volume is read once at Start, so later volume changes don't reach it.
        GetComponent<AudioSource>().volume = AudioManager.Instance().soundVolume;
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "ball")
        {
            Ball ball = blackball.Spawn(collision.transform.position);
            GameManager.Instance().BallList.Add(ball.gameObject);
            collision.GetComponent<Ball>().Bomb(0.5f);
        }
    }
}
