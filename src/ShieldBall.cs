/*
 * A ball with no collision handling of its own. It moves at the level's ball speed through the
 * base Ball logic, and heads for the ReeVoo object once it reaches its first target.
 */
using UnityEngine;

public class ShieldBall : Ball
{

    protected override void OnEnable()
    {
        base.OnEnable();
        Ballfunc = BallFunction.SHIELD;
        speed = Singleton<LevelManager>.Instance.BallSpeed;
    }
    protected override void FixedUpdate()
    {
        base.FixedUpdate();
        if (tran.position == towards)
        {
            towards = GameObject.Find("ReeVoo").transform.position;
        }
    }
    protected override void OnDisable()
    {
        base.OnDisable();
    }
}
