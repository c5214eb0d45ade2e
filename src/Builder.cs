/*
 * Spawner at one emitter position. It turns a requested index into a ball, an eye or a rotating
 * pair, and registers each new ball object in GameManager's BallList. Most indices spawn from the
 * ball array and write the builder's Quadrant and Index into the new ball's BuilderInfo. Those
 * same indices also bump counter and may change Statu.
 */
using UnityEngine;

public class Builder : MonoBehaviour
{
    // Statu 0 is a free emitter.
    public enum State
    {
        Free = 0,
    }
    /// <summary>
    /// 0 means free. CreateBall sets 1 for indices below 5 (unless Statu is 4), 2 for indices 5 to
    /// 7, and 3 for index 11. Any other index leaves Statu unchanged.
    /// </summary>
    public int Statu;
    public int Quadrant;
    public int Index;
    public int counter;
    private Transform tran;
    [SerializeField]
    public Ball[] ball;
    public Eye eye;
    public GameObject RotationBall;
    // Use this for initialization
    void Start()
    {
        tran = GetComponent<Transform>();
        Statu = 0;
        counter = 0;
    }
    /// <summary>
    /// Creates the ball.
    /// </summary>
    /// <param name="index">Index.</param>
    public void CreateBall(int index)
    {
        // Indices 13, 10 and 8 are special cases that neither bump counter nor change Statu. Index
        // 10 uses ball[0] and sets no BuilderInfo.
        if (index == 13)
        {
            eye.Spawn(tran.position);
        }
        else if (index == 10)
        {
            Ball ball_new = ball[0].Spawn(tran.position);
            GameManager.Instance().BallList.Add(ball_new.gameObject);
        }
        else if (index == 8)
        {
            GameObject g = Instantiate(RotationBall, tran.position, tran.rotation);
            // The rotating pair is registered as its two child balls, not as the parent object.
            GameManager.Instance().BallList.Add(g.GetComponent<RotationBalll>().Ball[0]);
            GameManager.Instance().BallList.Add(g.GetComponent<RotationBalll>().Ball[1]);
        }
        else
        {
            counter++;
            // For example, index 6 sets Statu to 2 and spawns ball[6], while index 9 or 12 spawns
            // ball[index] and leaves Statu untouched.
            if (index < 5 && Statu != 4)
            {
                Statu = 1;
            }
            if (index < 8 && index > 4)
            {
                Statu = 2;
            }
            if (index == 11)
            {
                Statu = 3;
            }
            Ball ball_new = ball[index].Spawn(tran.position);
            ball_new.BuilderInfo[0] = Quadrant;
            ball_new.BuilderInfo[1] = Index;
            GameManager.Instance().BallList.Add(ball_new.gameObject);
        }
    }
}
