/*
 * Speed-up black ball: scores 4 times Multiple on an active def, a Laser, a shieldtri or a bullet.
 * It explodes with a 0.5 s effect on all of these but shieldtri, and it moves at a fixed speed
 * instead of the level's.
 */
using UnityEngine;
using UnityEngine.UI;

public class BlackSpeedBall : Ball
{
    protected override void OnEnable()
    {
        base.OnEnable();
        Ballfunc = BallFunction.BLACKSPEEDUP;
        // A fixed per-step distance that ignores LevelManager.BlackBallSpeed; 0.012 is about 1.56
        // times the guide's 0.0077.
        speed = 0.012f;
        gameObject.tag = "blackball";//设置球的标签
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        int MUL = MonoSingleton<GameManager>.Instance().Multiple;
        // By operator precedence this reads as (active def) or Laser.
        if (collision.tag == "def" && collision.GetComponent<DefController>().isActive || collision.tag == "Laser")
        {
            sc = Instantiate(Score, tran.position, tran.rotation);
            sc.GetComponent<Animator>().SetInteger("score", 4 * MonoSingleton<GameManager>.Instance().Multiple);
            Destroy(sc, 1);
            MonoSingleton<GameManager>.Instance().Score = 4 * MUL;
            Bomb(0.5f);
        }
        // This branch scores without exploding, so it scores again on each physics step the
        // overlap lasts.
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
            // Only the bullet path counts toward FireUpDestory.
            MonoSingleton<GameManager>.Instance().FireUpDestory++;
            sc = Instantiate(Score, tran.position, tran.rotation);
            sc.GetComponent<Animator>().SetInteger("score", 4 * MonoSingleton<GameManager>.Instance().Multiple);
            Destroy(sc, 1);
            MonoSingleton<GameManager>.Instance().Score = 4 * MUL;
            Bomb(0.5f);
        }
    }
    protected override void OnDisable()
    {
        base.OnDisable();
    }
}
