/*
 * Flash-type black ball. On an active def or a Laser it scores 4 times Multiple, shakes the
 * camera, plays the emoji's dizzy trigger and explodes. A shieldtri scores and shakes without
 * exploding, and an active triangle only shakes. It has no OnTriggerEnter2D, so it handles no
 * bullet case.
 */
using UnityEngine;

public class BlackFlashBall : Ball
{
    protected override void OnEnable()
    {
        base.OnEnable();
        Ballfunc = BallFunction.BLACKFLASH;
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
        if (collision.tag == "def" && collision.GetComponent<DefController>().isActive || collision.tag == "Laser")
        {
            sc = Instantiate(Score, tran.position, tran.rotation);
            sc.GetComponent<Animator>().SetInteger("score", 4 * MonoSingleton<GameManager>.Instance().Multiple);
            Destroy(sc, 1);
            MonoSingleton<GameManager>.Instance().Score = 4 * MUL;
            // Random.Range with int bounds excludes the upper one, so this picks Shake[0] or
            // Shake[1].
            GameObject.Find("Main Camera").GetComponent<Animator>().SetTrigger(Shake[UnityEngine.Random.Range(0, 2)]);//摄像机震动
            GameObject.Find("emoji").GetComponent<Animator>().SetTrigger("dizzy");
            // The effect stays for 8 seconds.
            Bomb(8f);
        }
        if (collision.tag == "shieldtri")
        {
            sc = Instantiate(Score, tran.position, tran.rotation);
            sc.GetComponent<Animator>().SetInteger("score", 4 * MonoSingleton<GameManager>.Instance().Multiple);
            Destroy(sc, 1);
            MonoSingleton<GameManager>.Instance().Score = 4 * MUL;
            GameObject.Find("Main Camera").GetComponent<Animator>().SetTrigger(Shake[UnityEngine.Random.Range(0, 2)]);//摄像机震动
            GameObject.Find("emoji").GetComponent<Animator>().SetTrigger("dizzy");
        }
        // A triangle contact neither scores nor destroys the ball, and it repeats every physics
        // step while the overlap lasts.
        if (collision.tag == "triangle" && collision.GetComponent<TriangleController>().isActive)
        {
            GameObject.Find("Main Camera").GetComponent<Animator>().SetTrigger(Shake[UnityEngine.Random.Range(0, 2)]);//摄像机震动
            GameObject.Find("emoji").GetComponent<Animator>().SetTrigger("dizzy");
        }
    }
    protected override void OnDisable()
    {
        base.OnDisable();
    }
    /// <summary>
    /// Trigger names for the Main Camera animator; only indexes 0 and 1 are ever drawn.
    /// </summary>
    private string[] Shake = new string[2]
    {
        "move1","move2",
    };
}
