/*
 * Cloud-type black ball: moves at the level's black-ball speed, scores 4 times Multiple on an
 * active def, a Laser, a shieldtri or a bullet, and explodes on all of these but shieldtri.
 */
using UnityEngine;

public class BlackCloudBall : Ball
{
    protected override void OnEnable()
    {
        base.OnEnable();
        Ballfunc = BallFunction.BLACKCLOUD;
        speed = Singleton<LevelManager>.Instance.BlackBallSpeed;
        gameObject.tag = "blackball";//设置球的标签
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
    }
    private void OnTriggerStay2D(Collider2D collision)
    {
        int MUL = MonoSingleton<GameManager>.Instance().Multiple;
        // Unlike BlackBall, this awards the score in any game state, not only in GameRunning.
        if (collision.tag == "def" && collision.GetComponent<DefController>().isActive || collision.tag == "Laser")
        {
            sc = Instantiate(Score, tran.position, tran.rotation);
            sc.GetComponent<Animator>().SetInteger("score", 4 * MonoSingleton<GameManager>.Instance().Multiple);
            Destroy(sc, 1);
            MonoSingleton<GameManager>.Instance().Score = 4 * MUL;
            // The explosion effect is kept for 5 seconds, far longer than the 0.5 that plain balls
            // use.
            Bomb(5f);
        }
        // There is no Bomb here, so while the ball stays on a shieldtri it scores again on every
        // physics step.
        if (collision.tag == "shieldtri")
        {
            sc = Instantiate(Score, tran.position, tran.rotation);
            sc.GetComponent<Animator>().SetInteger("score", 4 * MonoSingleton<GameManager>.Instance().Multiple);
            Destroy(sc, 1);
            MonoSingleton<GameManager>.Instance().Score = 4 * MUL;
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        int MUL = MonoSingleton<GameManager>.Instance().Multiple;
        if (collision.tag == "bullet")
        {
            // Bullet kills also count toward FireUpDestory.
            MonoSingleton<GameManager>.Instance().FireUpDestory++;
            sc = Instantiate(Score, tran.position, tran.rotation);
            sc.GetComponent<Animator>().SetInteger("score", 4 * MonoSingleton<GameManager>.Instance().Multiple);
            Destroy(sc, 1);
            MonoSingleton<GameManager>.Instance().Score = 4 * MUL;
            Bomb(5f);
        }
    }
    protected override void OnDisable()
    {
        base.OnDisable();
    }
}
