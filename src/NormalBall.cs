/*
 * A plain boss ball that sets the Normal function and the blackball tag each time it is enabled.
 */
using UnityEngine;


    public class NormalBall : BossModeBall
    {
    protected override void OnEnable()
    {
        base.OnEnable();
        Ballfunc = BallFunction.Normal;
        gameObject.tag = "blackball";
    }

    protected override void FixedUpdate()
        {
        base.FixedUpdate();
    }
   
}
