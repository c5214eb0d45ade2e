/*
 * A boss ball that flies toward its target and splits into two SpreateChild balls once its flight
 * time exceeds St seconds. SecondOrder gives each child a path of points on a quadratic Bezier
 * curve from two control transforms to the world origin, which the child then follows. The parent
 * recycles itself once both children are inactive. OnDisable resets the children for the next use.
 */
using System.Collections.Generic;
using UnityEngine;


	public class SperateBalll : BossModeBall
	{
    public List<Transform> Game_Trans1;
    public List<Transform> Game_Trans2;
    /// <summary>
    /// Seconds of flight before splitting; BossArm sets it to 1.
    /// </summary>
    public float St = 2;
    private float time = 0f;
    protected Transform tran;

        protected override void OnEnable()
        {
        base.OnEnable();
        tran = GetComponent<Transform>();

        // Vector3.Angle returns degrees from 0 to 180, so the side of the x axis picks the turn
        // direction: at (-3, 3, 0) the angle is 45 and the ball turns 45 degrees about
        // Vector3.back.
        float radian = Vector3.Angle(transform.position, new Vector3(-1, 0, 0));
        if (tran.position.y > 0)
        {
            tran.RotateAround(tran.position, Vector3.back, radian);
        }
        else
        {
            tran.RotateAround(tran.position, Vector3.forward, radian);
        }
        // One child starts with Time1 0 and the other with 0.01, chosen at random.
        int r = Random.Range(0, 2);
        if(r == 0)
        {
            ChildBall[0].GetComponent<SpreateChild>().Time1 = 0f;
            ChildBall[1].GetComponent<SpreateChild>().Time1 = 0.01f;
        }
        else
        {
            ChildBall[0].GetComponent<SpreateChild>().Time1 = 0.01f;
            ChildBall[1].GetComponent<SpreateChild>().Time1 = 0f;
        }
    }
    
    protected override void FixedUpdate()
        {
            tran.position = Vector2.MoveTowards(tran.position, towards, speed);
           
            time += Time.deltaTime;
            if (time > St)
            {
                onBallSpeparate();
            }
        // Bomb only deactivates parented balls, so the parent is recycled after both children have
        // been deactivated that way or otherwise.
        if (!ChildBall[0].activeInHierarchy&&!ChildBall[1].activeInHierarchy)
        {
            gameObject.Recycle();
        }
        
        
    }
    private void onBallSpeparate()
    {
        if(ChildBall[0]!=null&&ChildBall[1]!=null)
        {
            SecondOrder(Game_Trans1, ChildBall[0].GetComponent<SpreateChild>().Points);
            SecondOrder(Game_Trans2, ChildBall[1].GetComponent<SpreateChild>().Points);
            ChildBall[0].GetComponent<SpreateChild>().isSpeparate = true;
            ChildBall[1].GetComponent<SpreateChild>().isSpeparate = true;
        }
    }
    /// <summary>
    /// 二阶贝塞尔曲线算法
    /// </summary>
    /// <param name="Game_Trans"></param>
    public void SecondOrder(List<Transform> Game_Trans,List<Vector3> Points)
    {
        // t = i / 100 runs from 0 to 1.99, but Vector3.Lerp clamps t to 1, so the first 100 points
        // trace the curve and points 100 to 199 all equal the origin.
        for (int i = 0; i < 200; i++)//200个点
        {
            Vector3 AB = Vector3.Lerp(Game_Trans[0].position, Game_Trans[1].position, i / 100f);
            Vector3 BC = Vector3.Lerp(Game_Trans[1].position, Vector3.zero, i / 100f);
            // For i = 50 (t = 0.5) this gives 0.25 * P0 + 0.5 * P1, the curve's midpoint with the
            // origin as end point.
            Vector3 ABBC = Vector3.Lerp(AB, BC, i / 100f);
            // Points are appended, so a child's list has to be empty before a new split; OnDisable
            // clears it.
            Points.Add(ABBC);
        }
    }

    protected void OnDisable()
    {
        // Restores the children to their resting x offsets of 0 and 0.2 and clears their paths, so
        // the next spawn starts unsplit.
        ChildBall[0].transform.localPosition = Vector3.zero;
        ChildBall[1].transform.localPosition = new Vector3(0.2f, 0, 0);
        ChildBall[0].GetComponent<SpreateChild>().isSpeparate = false;
        ChildBall[1].GetComponent<SpreateChild>().isSpeparate = false;
        ChildBall[0].GetComponent<SpreateChild>().i = 0;
        ChildBall[1].GetComponent<SpreateChild>().i = 0;
        ChildBall[0].GetComponent<SpreateChild>().Points.Clear();
        ChildBall[1].GetComponent<SpreateChild>().Points.Clear();
        time = 0f;
    }
}
