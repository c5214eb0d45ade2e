/*
 * One ball of a rotating pair. It orbits its parent by 1 degree per physics step about
 * Vector3.back and counts itself out when disabled. OnEnable skips the base setup and only records
 * the parent, the function and the blackball tag. Defences and lasers score 6×Multiple only while
 * the game is running, but always call Bomb. Shields score without Bomb.
 */
using UnityEngine;

public class RotationChild : Ball
{
    private Transform ParentTran;
    protected override void OnEnable()
    {
        ParentTran = transform.parent;
        Ballfunc = BallFunction.BLACKROTATION;
        gameObject.tag = "blackball";
    }
    protected override void FixedUpdate()
    {
        transform.RotateAround(ParentTran.position, Vector3.back, 1f);
    }
    void OnTriggerStay2D(Collider2D collision)
    {
        int Multiple = GameManager.Instance().Multiple;
        if ((collision.tag == "def" && collision.GetComponent<DefController>().isActive)||collision.tag == "Laser")
        {
            if (GameManager.Instance().GameStatu == GameManager.GameState.GameRunning)
            {
                sc = Instantiate(Score, transform.position, transform.rotation);
                sc.GetComponent<Animator>().SetInteger("score", 6 * Multiple);
                Destroy(sc, 1);
                GameManager.Instance().Score = 6 * Multiple;
            }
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
        // Each disabled child bumps the parent's BallCount, and RotationBalll destroys itself once
        // the count reaches 2.
        ParentTran.gameObject.GetComponent<RotationBalll>().BallCount ++;
        // Removal from the list is skipped outside the running state.
        if (GameManager.Instance().GameStatu == GameManager.GameState.GameRunning)
        {
            GameManager.Instance().BallList.Remove(gameObject);
        }
    }
}
