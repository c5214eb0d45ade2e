/*
 * A black ball that circles its spawn point instead of travelling toward a target. FatBallChild
 * grows it. FixedUpdate replaces the base movement: radian rises by 0.01 per physics step, and the
 * offset (sin, cos) × 0.3 starts straight above oldPos and turns clockwise, taking about 628 steps
 * per lap.
 */
using UnityEngine;

public class FatBall : Ball
{
    private float radian = 0;
    private float perRadian = 0.01f;
    private float radius = 0.3f;
    private Vector3 oldPos;
    public Sprite Fatball;
    protected override void OnEnable()
    {
        base.OnEnable();
        Ballfunc = BallFunction.BLACK;
        speed = 0.001f;
        oldPos = transform.position;
    }
    protected override void FixedUpdate()
    {
        radian += perRadian;
        float dy = Mathf.Cos(radian) * radius;
        float dx = Mathf.Sin(radian) * radius;
        transform.position = oldPos + new Vector3(dx, dy, 0);
    }
    protected override void OnDisable()
    {
        base.OnDisable();
        // Restores the 0.6 scale and the sprite, so that the next enable does not keep the size
        // FatBallChild gave the object.
        transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
        transform.GetComponentInChildren<SpriteRenderer>().sprite = Fatball;
    }
}
