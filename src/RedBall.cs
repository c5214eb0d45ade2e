/*
 * A plain scoring ball. During the guide it moves at a fixed 0.0087, otherwise at the level's ball
 * speed. Once it reaches its first target it heads for ReeVoo, and when it enters a "circle"
 * collider it gives Multiple points.
 */
using UnityEngine;

public class RedBall : Ball
{
    protected override void OnEnable()
    {
        base.OnEnable();
        Ballfunc = BallFunction.RED;
        if (GameManager.Instance().GameStatu == GameManager.GameState.GameGuide)
        {
            speed = 0.0087f;
        }
        else       
        {
            speed = Singleton<LevelManager>.Instance.BallSpeed;
        }
    }
    protected override void FixedUpdate()
    {
        base.FixedUpdate();
        if (tran.position == towards)
        {
            towards = GameObject.Find("ReeVoo").transform.position;
        }
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        int Multiple = GameManager.Instance().Multiple;
        // Scores exactly Multiple, for example 2 at a 2x multiplier. This handler does not call
        // Bomb.
        if (collision.tag == "circle")
        {
            sc = Instantiate(Score, tran.position, tran.rotation);
            sc.GetComponent<Animator>().SetInteger("score", Multiple);
            Destroy(sc, 1);
            GameManager.Instance().Score = Multiple;
        }
    }
    protected override void OnDisable()
    {
        base.OnDisable();
    }
}
