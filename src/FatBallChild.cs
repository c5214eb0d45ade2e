/*
 * Absorbs balls that touch the fat ball, grows its parent, and triggers the animations. Each
 * absorbed ball is recycled. Event spawns a FreezeBall while this renderer is enabled. Bomb spawns
 * a DoubleBall, tells BuilderController that the fat ball is gone, and recycles the parent.
 */
using UnityEngine;

public class FatBallChild : MonoBehaviour {
    int counter;
    public Ball FreezeBall;
    public Ball DoubleBall;
    private Animator _animator;
	// Use this for initialization
	void Start () {
        _animator = GetComponent<Animator>();
	}
    void OnTriggerStay2D(Collider2D collision){
        if (collision.tag == "ball") {
            Debug.Log("freeze");
            // Below full size, each ball adds 0.05 to the parent's scale, and every second ball
            // plays "out". Starting from FatBall's 0.6, it takes about eight balls to reach 1.
            // After that, the next ball plays "bomb" and resets counter.
            if (transform.parent.localScale.x < 1)
            {
                counter++;
                if (counter == 2)
                {
                    counter = 0;
                    _animator.SetTrigger("out");
                }
                float slace = transform.parent.localScale.x + 0.05f;
                transform.parent.localScale = new Vector3(slace, slace, slace);
            }
            else
            {
                counter = 0;
                _animator.SetTrigger("bomb");
            }
            collision.gameObject.Recycle();
        }
        
    }
    void Event()
    {
        if (GetComponent<Renderer>().enabled)
        {
            Ball ball_1 = FreezeBall.Spawn(transform.position);
            GameManager.Instance().BallList.Add(ball_1.gameObject);
        }
        
    }
    void Bomb()
    {
        Ball ball_1 = DoubleBall.Spawn(transform.position);
        GameManager.Instance().BallList.Add(ball_1.gameObject);
        // BuilderController is notified only if an object named BuilderList exists.
        if(null != GameObject.Find("BuilderList"))
        {
            GameObject.Find("BuilderList").GetComponent<BuilderController>().FatBallDestory();
        }
        transform.parent.gameObject.Recycle();
    }
}
