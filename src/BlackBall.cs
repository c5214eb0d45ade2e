/*
 * Plain black ball: scores 2 times GameManager.Multiple when it touches an active def, a Laser, a
 * shieldtri or a bullet, and explodes on all of these but shieldtri. During the guide it moves at
 * a fixed speed, and its def and Laser hits explode without scoring.
 */
using UnityEngine;

public class BlackBall : Ball
{
    protected override void OnEnable()
    {
        base.OnEnable();
        Ballfunc = BallFunction.BLACK;//球的类型
        //教学时球的速度为常量
        if (MonoSingleton<GameManager>.Instance().GameStatu == GameManager.GameState.GameGuide)
        {
            speed = 0.0077f;
        }
        else
        {
            speed = Singleton<LevelManager>.Instance.BlackBallSpeed;
        }
        gameObject.tag = "blackball";//设置球的标签
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
    }
    private void OnTriggerStay2D(Collider2D collision)
    {
        int MUL = MonoSingleton<GameManager>.Instance().Multiple;
        // && binds tighter than ||, so a Laser hit counts whether or not a def is active.
        if (collision.tag == "def" && collision.GetComponent<DefController>().isActive || collision.tag == "Laser")
        {
            if (MonoSingleton<GameManager>.Instance().GameStatu == GameManager.GameState.GameRunning)
            {
                sc = Instantiate(Score, tran.position, tran.rotation);
                sc.GetComponent<Animator>().SetInteger("score", 2 * MonoSingleton<GameManager>.Instance().Multiple);
                Destroy(sc, 1);
                // The Score setter receives the same 2 × Multiple value that the popup animator
                // shows.
                MonoSingleton<GameManager>.Instance().Score = 2 * MUL;
            }
            Bomb(0.5f);//炸毁特效销毁时间
        }
        // OnTriggerStay2D fires every physics step while the ball overlaps, and this branch never
        // calls Bomb, so the score assignment repeats for as long as the ball stays on the
        // shieldtri.
        if (collision.tag == "shieldtri")
        {
            sc = Instantiate(Score, tran.position, tran.rotation);
            sc.GetComponent<Animator>().SetInteger("score", 2 * MonoSingleton<GameManager>.Instance().Multiple);
            Destroy(sc, 1);
            MonoSingleton<GameManager>.Instance().Score = 2 * MUL;
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        int MUL = MonoSingleton<GameManager>.Instance().Multiple;
        if (collision.tag == "bullet")
        {
            // Only bullet kills bump FireUpDestory.
            MonoSingleton<GameManager>.Instance().FireUpDestory++;
            sc = Instantiate(Score, tran.position, tran.rotation);
            sc.GetComponent<Animator>().SetInteger("score", 2 * MonoSingleton<GameManager>.Instance().Multiple);
            Destroy(sc, 1);
            MonoSingleton<GameManager>.Instance().Score = 2 * MUL;
            Bomb(0.5f);
        }

    } 
    protected override void OnDisable()
    {
        base.OnDisable();
    }
}
