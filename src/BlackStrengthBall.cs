/*
 * A black ball that survives bullet hits until its Hp runs out, and reacts to defences, lasers,
 * shields and triangles. OnEnable adds its function, tag and speed on top of the base Ball setup,
 * and FixedUpdate leaves movement to base.FixedUpdate. Contact with an active defence or a laser
 * scores and then calls the inherited Bomb. Contact with a shield scores without calling Bomb, and
 * contact with an active triangle only plays the hit effects. Each score is 6 or 4 times
 * GameManager's current Multiple.
 */
using UnityEngine;

public class BlackStrengthBall : Ball
{
    /// <summary>
    /// The number of extra bullet hits it survives. With the default of 1, the first bullet drops
    /// Hp to 0 and the second destroys it, so Hp+1 bullets are needed in all.
    /// </summary>
    public int Hp = 1;
    /// <summary>
    /// Camera animator trigger names. Random.Range(0, 3) picks one of the three at random on each
    /// hit.
    /// </summary>
    string[] Shake = { "shake1", "shake2", "shake3" };
    protected override void OnEnable()
    {
        base.OnEnable();
        Ballfunc = BallFunction.BLACKSTRENGTH;
        // Runs 0.001 slower than the level's black-ball speed, so a speed of 0.02 becomes 0.019.
        speed = Singleton<LevelManager>.Instance.BlackBallSpeed - 0.001f;
        gameObject.tag = "blackball";
    }
    protected override void FixedUpdate()
    {
        base.FixedUpdate();
        
    }
    /// <summary>
    /// Called on every physics step while a collider overlaps. The tag checks below are independent
    /// ifs rather than else-ifs.
    /// </summary>
    void OnTriggerStay2D(Collider2D collision)
    {
        int Multiple = GameManager.Instance().Multiple;
        if (collision.tag == "def" && collision.GetComponent<DefController>().isActive)
        {
            // The score popup shows 6×Multiple, for example 24 at a 4x multiplier, and is
            // destroyed after 0.6 seconds.
            sc = Instantiate(Score, tran.position, tran.rotation);
            sc.GetComponent<Animator>().SetInteger("score", 6 * Multiple);
            Destroy(sc, 0.6f);
            GameManager.Instance().Score = 6 * Multiple;
            GameObject.Find("Main Camera").GetComponent<Animator>().SetTrigger(Shake[Random.Range(0, 3)]);
            GameObject.Find("GamePanel").GetComponent<GamePanel>().HitPanel.GetComponent<Animation>().Play();
            GameObject.Find("emoji").GetComponent<Animator>().SetTrigger("cry");
            Bomb(0.6f);
        }
        // A laser scores like an active defence but skips the camera shake, the hit panel and the
        // emoji.
        if (collision.tag == "Laser")
        {
            sc = Instantiate(Score, tran.position, tran.rotation);
            sc.GetComponent<Animator>().SetInteger("score", 6 * Multiple);
            Destroy(sc, 0.6f);
            GameManager.Instance().Score = 6 * Multiple;
            Bomb(0.6f);
        }
        // A shield gives the same score and effects as a defence, but Bomb is not called.
        if (collision.tag == "shieldtri")
        {
            sc = Instantiate(Score, tran.position, tran.rotation);
            sc.GetComponent<Animator>().SetInteger("score", 6 * Multiple);
            Destroy(sc, 1);
            GameManager.Instance().Score = 6 * Multiple;
            GameObject.Find("Main Camera").GetComponent<Animator>().SetTrigger(Shake[Random.Range(0, 3)]);
            GameObject.Find("GamePanel").GetComponent<GamePanel>().HitPanel.GetComponent<Animation>().Play();
            GameObject.Find("emoji").GetComponent<Animator>().SetTrigger("cry");
        }
        // Only active triangles count here. They play the hit effects and give no score.
        if(collision.tag == "triangle" && collision.GetComponent<TriangleController>().isActive)
        {
            GameObject.Find("Main Camera").GetComponent<Animator>().SetTrigger(Shake[Random.Range(0, 3)]);
            GameObject.Find("GamePanel").GetComponent<GamePanel>().HitPanel.GetComponent<Animation>().Play();
            GameObject.Find("emoji").GetComponent<Animator>().SetTrigger("cry");
        }
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        int Multiple = GameManager.Instance().Multiple;
        if (collision.tag == "bullet")
        {
            // Hp of 0 means this bullet finishes the ball: it is counted in FireUpDestory, awards
            // 4×Multiple and calls Bomb(0.5f).
            if (Hp == 0)
            {
                GameManager.Instance().FireUpDestory++;
                sc = Instantiate(Score, tran.position, tran.rotation);
                sc.GetComponent<Animator>().SetInteger("score", 4 * Multiple);
                Destroy(sc, 1f);
                GameManager.Instance().Score = 4 * Multiple;
                Bomb(0.5f);
            }
            else 
            {
                Hp--;
            }
        }
    }
    protected override void OnDisable()
    {
        base.OnDisable();
    }
}
