/*
 * Moves a pooled bullet in a straight line away from the world origin. It returns to the pool
 * after hitting a blackball-tagged object or leaving the screen.
 */
using System.Collections.Generic;
using UnityEngine;

public class Bullet : MonoBehaviour {

    Vector3 towards;
    public GameObject effects;
    float speed = 0.08f;
	void Start () {
        // The target is ten times the spawn position, a point further out on the same ray from the
        // origin.
        towards = transform.position * 10;
    }

    void OnEnable()
    {
        // Recomputed on each enable because pooled bullets are reused from new positions.
        towards = transform.position * 10;
    }
    // Update is called once per frame
    void Update () {
        // Moves a fixed 0.08 units per frame, so the speed depends on frame rate.
        transform.position = Vector2.MoveTowards(transform.position, towards, speed);
	}
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == "blackball")
        {
            GameObject explosion1 = Instantiate(effects, transform.position, transform.rotation);
            Destroy(explosion1, 0.5f);
            // Removed from GameManager's list before Recycle, so the list never holds a pooled
            // bullet.
            MonoSingleton<GameManager>.Instance().BulletList.Remove(this);
            this.gameObject.Recycle();
        }
    }
    private void OnBecameInvisible()
    {
        MonoSingleton<GameManager>.Instance().BulletList.Remove(this);
        this.gameObject.Recycle();
    }
}
