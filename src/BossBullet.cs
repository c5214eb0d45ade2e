/*
 * A boss ball launched by one horizontal and one vertical force, keeping the vertical force in y.
 */
using UnityEngine;


	public class BossBullet : BossModeBall
	{
    int y;



    public void addForce(int Fx,int Fy)
    {
        GetComponent<Rigidbody2D>().AddForce(new Vector2(1, 0) * Fx);
        GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 1) * Fy);
        y = Fy;


    }
	void Update () {
			
	}
}
