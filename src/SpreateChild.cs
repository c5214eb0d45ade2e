/*
 * A child ball that steps along its Points list once its parent sets isSpeparate. It moves each
 * time its accumulated time exceeds Time1 and wraps back to the start of the path.
 */
using System.Collections.Generic;
using UnityEngine;
public class SpreateChild : BossModeBall
{
    public bool isSpeparate;
    public float Timer;
    public float Time1;
    public List<Vector3> Points = new List<Vector3>();
    public int i;
    /// <summary>
    /// Does not call base OnEnable, so the child takes no target from ReeVoo.
    /// </summary>
    protected override void OnEnable()
    {
        isSpeparate = false;
    }
    protected override void FixedUpdate()
    {
        if (isSpeparate)
        {
            Timer += Time.deltaTime;
            if (Timer > Time1)
            {
                i++;
                if (i >= Points.Count - 1)
                {
                    i = 0;
                }
                // Lerp with t = 1 returns its second argument, so the ball jumps to Points[i + 1].
                transform.position = Vector3.Lerp(Points[i], Points[i + 1], 1);
                Timer = 0f;
            }
        }
    }
}
