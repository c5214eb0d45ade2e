/*
 * A ball that slows every live black ball and pauses the builders' timer when it reaches a
 * "circle" collider. It reads the black balls from GameManager.BallList, then calls onTimerPause
 * on the BuilderController of the BuilderList object.
 */
using UnityEngine;

public class TimeBall : Ball
{
    protected override void OnEnable()
    {
        base.OnEnable();
        Ballfunc = BallFunction.RECOVER;
        speed = Singleton<LevelManager>.Instance.BallSpeed;
    }
    protected override void FixedUpdate()
    {
        base.FixedUpdate();
        if (tran.position == towards)
        {
            towards = GameObject.Find("Circle").transform.position;
        }
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "circle")
        {
            foreach (GameObject i in GameManager.Instance().BallList)
            {
                // Skips entries whose objects have been destroyed.
                if (i != null)
                {
                    if (i.tag == "blackball")
                    {
                        // Rotating children move only with their parent, so the parent's Speed is
                        // set to zero. Other black balls keep 1% of their speed, so 0.02 becomes
                        // 0.0002.
                        if (i.GetComponent<Ball>().Ballfunc == BallFunction.BLACKROTATION)
                        {
                            i.transform.parent.GetComponent<RotationBalll>().Speed = 0f;
                        }
                        else
                        {
                            i.GetComponent<Ball>().speed /= 100;
                        }
                        // Retagging to "timestop" stops a later TimeBall from slowing the same
                        // ball a second time.
                        i.tag = "timestop";
                    }
                }
            }
            GameObject BuilderList = GameObject.Find("BuilderList");
            BuilderList.GetComponent<BuilderController>().onTimerPause();
        }
    }
    protected override void OnDisable()
    {
        base.OnDisable();
    }
}
