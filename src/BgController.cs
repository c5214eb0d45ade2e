/*
 * Scrolls three background pieces to the left to make an endless backdrop. On each physics step,
 * any piece that has reached the left edge first wraps to x 21.63. Then every piece moves up to
 * movespeed units toward x -20.32. The three pieces are handled independently with the same rule.
 */
using UnityEngine;

public class BgController : MonoBehaviour {
    public GameObject Bg_1;
    public GameObject Bg_2;
    public GameObject Bg_3;
    /// <summary>
    /// This is a distance per FixedUpdate step, not per second. MoveTowards never overshoots its
    /// target.
    /// </summary>
    public float movespeed = 0.1f;
	// Use this for initialization
	void Start () {
	
	}
	
	void FixedUpdate () {
        // The wrap threshold of -20.31 sits just right of the -20.32 target, so a piece that
        // arrives at the target is wrapped on the next step instead of stalling there.
        if (Bg_1.transform.localPosition.x <= -20.31f)
        {
            Bg_1.transform.localPosition = new Vector2(21.63f, 0);
        }
        if (Bg_2.transform.localPosition.x <= -20.31f)
        {
            Bg_2.transform.localPosition = new Vector2(21.63f, 0);
        }
        if (Bg_3.transform.localPosition.x <= -20.31f)
        {
            Bg_3.transform.localPosition = new Vector2(21.63f, 0);
        }
        Bg_1.transform.localPosition = Vector2.MoveTowards(Bg_1.transform.localPosition, new Vector2(-20.32f, 0), movespeed);
        Bg_2.transform.localPosition = Vector2.MoveTowards(Bg_2.transform.localPosition, new Vector2(-20.32f, 0), movespeed);
        Bg_3.transform.localPosition = Vector2.MoveTowards(Bg_3.transform.localPosition, new Vector2(-20.32f, 0), movespeed);
    }
}
