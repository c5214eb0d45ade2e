/*
 * A black ball whose impacts open the freeze panel. An active defence or a laser awards
 * 2×Multiple, opens the FreezePanel, plays one of two camera moves and the dizzy emoji, and then
 * calls Bomb. A shield does the same but without Bomb. An active triangle gives the effects with
 * no score.
 */
using UnityEngine;

public class FreezeBall : Ball
{
    /// <summary>
    /// Camera triggers. Random.Range(0, 2) picks index 0 or 1.
    /// </summary>
    string[] Shake = { "move1", "move2" };
    protected override void OnEnable()
    {
        base.OnEnable();
        Ballfunc = BallFunction.BLACKFREEZE;
        // Unlike BlackStrengthBall, this ball runs at the full black-ball speed.
        speed = Singleton<LevelManager>.Instance.BlackBallSpeed;
        gameObject.tag = "blackball";
    }
    protected override void FixedUpdate()
    {
        base.FixedUpdate();

    }
    void OnTriggerStay2D(Collider2D collision)
    {
        // Multiple is read once per call. For example, 2×Multiple is 8 at a 4x multiplier.
        int Multiple = GameManager.Instance().Multiple;
        if ((collision.tag == "def" && collision.GetComponent<DefController>().isActive)||collision.tag == "Laser")
        {
            sc = Instantiate(Score, tran.position, tran.rotation);
            sc.GetComponent<Animator>().SetInteger("score", 2 * Multiple);
            Destroy(sc, 1f);
            GameManager.Instance().Score = 2 * Multiple;
            // Appear is called on each qualifying physics step, even while the panel is already
            // shown.
            FreezePanel freeze_panel = Singleton<UIManager>.Instance.GetUI<FreezePanel>();
            freeze_panel.Appear();
            GameObject.Find("Main Camera").GetComponent<Animator>().SetTrigger(Shake[Random.Range(0, 2)]);
            GameObject.Find("emoji").GetComponent<Animator>().SetTrigger("dizzy");
            Bomb(0.5f);
        }

        if (collision.tag == "shieldtri")
        {
            sc = Instantiate(Score, tran.position, tran.rotation);
            sc.GetComponent<Animator>().SetInteger("score", 2 * Multiple);
            Destroy(sc, 1);
            GameManager.Instance().Score = 2 * Multiple;
            FreezePanel freeze_panel = Singleton<UIManager>.Instance.GetUI<FreezePanel>();
            freeze_panel.Appear();
            GameObject.Find("Main Camera").GetComponent<Animator>().SetTrigger(Shake[Random.Range(0, 2)]);
            GameObject.Find("emoji").GetComponent<Animator>().SetTrigger("dizzy");
        }
        // Only active triangles trigger the freeze effects, and they add no score.
        if(collision.tag == "triangle" && collision.GetComponent<TriangleController>().isActive)
        {
            FreezePanel freeze_panel = Singleton<UIManager>.Instance.GetUI<FreezePanel>();
            freeze_panel.Appear();
            GameObject.Find("Main Camera").GetComponent<Animator>().SetTrigger(Shake[Random.Range(0, 2)]);
            GameObject.Find("emoji").GetComponent<Animator>().SetTrigger("dizzy");
        }
    }


    protected override void OnDisable()
    {

        base.OnDisable();
    }
}
