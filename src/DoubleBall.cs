/*
 * Carries two ChildBall objects toward the origin and, after 1.2 seconds, splits them onto
 * separate curved paths. OnEnable rotates the carrier by the angle between its position and the
 * negative x axis, and gives the two children different hop intervals. FixedUpdate moves the
 * carrier. onBallSpeparate then builds each child's points with SecondOrder from that child's own
 * pair of transforms, releases both children and destroys the carrier.
 */
using UnityEngine;
using System.Collections.Generic;

public class DoubleBall : MonoBehaviour
{

    public List<Transform> Game_Trans1;
    public List<Transform> Game_Trans2;
    public GameObject[] Ball = new GameObject[2];
    private float time;
    public float speed;
    public Vector3 towards; 
    protected Transform tran;
    protected void OnEnable()
    {

        towards = Vector3.zero;
        speed = 0.014f;
        tran = GetComponent<Transform>();
        // The angle lies between 0 and 180 degrees. Above y 0 the carrier turns about
        // Vector3.back, otherwise about Vector3.forward, so upper and lower spawns rotate in
        // opposite senses.
        var angle = Vector3.Angle(transform.position, new Vector3(-1, 0, 0));
        if (tran.position.y > 0)
        {
            tran.RotateAround(tran.position, Vector3.back, angle);
        }
        else
        {
            tran.RotateAround(tran.position, Vector3.forward, angle);
        }
        // Random.Range(0, 2) yields 0 or 1. One child hops on every physics step (Time1 of 0),
        // while the other waits until more than 0.01 seconds have accumulated.
        int ind = Random.Range(0, 2);
        if (ind == 0)
        {
            Ball[0].GetComponent<ChildBall>().Time1 = 0;
            Ball[1].GetComponent<ChildBall>().Time1 = 0.01f;
        }
        else
        {
            Ball[0].GetComponent<ChildBall>().Time1 = 0.01f;
            Ball[1].GetComponent<ChildBall>().Time1 = 0;
        }
    }
    protected void FixedUpdate()
    {
        tran.position = Vector2.MoveTowards(tran.position, towards, speed);
        time += Time.deltaTime;
        // Once more than 1.2 seconds of physics time have accumulated, the carrier stops and
        // splits.
        if (time > 1.2f)
        {
            onBallSpeparate();
        }
    }
    private void onBallSpeparate()
    {
        speed = 0;
        // Point building is skipped if either child is already gone, but the carrier is still
        // removed.
        if (Ball[0] != null && Ball[1] != null)
        {
            SecondOrder(Game_Trans1, Ball[0].GetComponent<ChildBall>().Points);
            SecondOrder(Game_Trans2, Ball[1].GetComponent<ChildBall>().Points);
            Ball[0].GetComponent<ChildBall>().isSpeparate = true;
            Ball[1].GetComponent<ChildBall>().isSpeparate = true;
        }
        Destroy(GameObject.Find("taget_1"));
        Destroy(GameObject.Find("taget_2"));
        // The children are detached before Destroy so that they outlive the carrier.
        transform.DetachChildren();
        Destroy(gameObject);
    }
    public void SecondOrder(List<Transform> Game_Trans, List<Vector3> Points)
    {
        // Builds a quadratic Bézier curve from Game_Trans[0], through the control point
        // Game_Trans[1], to the origin, with t = i/100. At i 0 the point is the start and at i 100
        // it is the origin. For i 101 to 199, the same formula runs with t up to 1.99, which
        // extrapolates beyond the origin. Points are appended to the list, not replaced.
        for (int i = 0; i < 200; i++)
        {
            Vector3 N1_N2 = Vector3.Lerp(Game_Trans[0].position, Game_Trans[1].position, (i / 100f));
            Vector3 N2_N3 = Vector3.Lerp(Game_Trans[1].position, Vector3.zero, (i / 100f));
            Vector3 Curve = Vector3.Lerp(N1_N2, N2_N3, (i / 100f));
            Points.Add(Curve);
        }
    }

}
