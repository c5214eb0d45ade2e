/*
 * Parent of a rotating ball pair. It moves toward the origin by Speed each rendered frame, and
 * destroys itself once both children have reported being disabled.
 */
using UnityEngine;

public class RotationBalll : MonoBehaviour
{
    public GameObject[] Ball = new GameObject[2];
    public int BallCount;
    public float Speed;
    void Start()
    {
        BallCount = 0;
        // TimeBall sets this to 0 to halt the pair.
        Speed = 0.006f;
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = Vector2.MoveTowards(transform.position, Vector3.zero, Speed);
        if (BallCount >= 2)
        {
            Destroy(gameObject);
        }
    }
}
