/*
 * A basic scoring ball with the same rules as RedBall. In the guide it uses the fixed speed
 * 0.0087, otherwise the level's ball speed. After its first target it retargets to ReeVoo, and
 * entering a "circle" collider awards Multiple points.
 */
using UnityEngine;

public class YellowBall : Ball
{
    protected override void OnEnable()
    {
        base.OnEnable();
        Ballfunc = BallFunction.YELLOW;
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
        // The award equals Multiple, so 4 at a 4x multiplier. The ball is not destroyed here.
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
