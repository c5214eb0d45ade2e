/*
 * One half of a split DoubleBall. Once separated, it hops along a precomputed list of curve
 * points. DoubleBall fills Points, sets Time1 and sets isSpeparate; until then FixedUpdate does
 * nothing, and neither it nor OnEnable calls the base Ball version. The ball scores on contact
 * with defences and shields. While the game is running, it removes itself from BallList when
 * disabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChildBall : Ball
{
    public bool isSpeparate = false;
    public List<Vector3> Points = new List<Vector3>();
    /// <summary>
    /// Time accumulated since the last hop. A hop happens once this exceeds Time1.
    /// </summary>
    public float Timer;
    public float Time1;
    private int i;
    protected override void OnEnable()
    {
        isSpeparate = false;
    }
    protected override void FixedUpdate()
    {
        if (isSpeparate)
        {
            Timer += Time.deltaTime;
            if (Timer > Time1)
            {
                // The index wraps to 0 once it reaches Count-1, which keeps Points[i + 1] in
                // range. With 200 points, the ball visits Points[2] through Points[199], then
                // Points[1], and carries on from there.
                i ++;
                if (i >= Points.Count - 1)
                {
                    i = 0;
                }
                // Lerp with t of 1 returns Points[i + 1] exactly, so the ball jumps from point to
                // point rather than sliding.
                transform.position = Vector3.Lerp(Points[i], Points[i + 1], 1);
                Timer = 0;
            }
        }
    }
    void OnTriggerStay2D(Collider2D collision)
    {
        int Multiple = GameManager.Instance().Multiple;
        // An active defence scores 6×Multiple and calls Bomb. A shield, below, scores the same but
        // does not call Bomb.
        if (collision.tag == "def" && collision.GetComponent<DefController>().isActive)
        {
            sc = Instantiate(Score, transform.position, transform.rotation);
            sc.GetComponent<Animator>().SetInteger("score", 6 * Multiple);
            Destroy(sc, 1);
            GameManager.Instance().Score = 6 * Multiple;
            Bomb(0.5f);
        }
         if (collision.tag == "shieldtri")
        {
            sc = Instantiate(Score, transform.position, transform.rotation);
            sc.GetComponent<Animator>().SetInteger("score", 6 * Multiple);
            Destroy(sc, 1);
            GameManager.Instance().Score = 6 * Multiple;
        }
    }

    protected override void OnDisable()
    {
        // The list entry is removed only while the game is running.
        if (GameManager.Instance().GameStatu == GameManager.GameState.GameRunning)
        {
            GameManager.Instance().BallList.Remove(gameObject);
        }
    }
}
