/*
 * A laser whose head moves toward the world origin while a LineRenderer draws a beam from
 * PosTarget to the head. Touching a Defences collider stops and slows the head and shows effect,
 * which is turned once by quadrant. The head moves again after all overlapping defences have left.
 * A circle collider also stops the head and releases it on exit.
 */
using UnityEngine;


	public class BossLaser : MonoBehaviour
	{
    public bool MoveFlag;
    private bool Rotationflag;
    private float speed;
    public int counter;
    public GameObject effect;
    public GameObject PosTarget;
	// Runs on each spawn, so a laser reused from the pool starts afresh.
	void OnEnable () {
        MoveFlag = true;
        Rotationflag = true;
        counter = 0;
        // Restored here because a hit leaves speed at 0.03 for the rest of this spawn.
        speed = 0.175f;
        effect.SetActive(false);
        effect.transform.rotation = Quaternion.identity;
        GetComponent<LineRenderer>().SetPosition(0, transform.position);
        GetComponent<LineRenderer>().SetPosition(1, transform.position);

      
    }

    // Update is called once per frame
    void Update () {
        if (MoveFlag)
        {
            // Up to 0.175 units per frame toward the origin, or 0.03 after the first defence hit.
            transform.position = Vector2.MoveTowards(transform.position, Vector3.zero, speed);
        }
        // Without PosTarget the beam's start stays where OnEnable put it, the spawn point.
        if (PosTarget!=null)
        {
            GetComponent<LineRenderer>().SetPosition(0,PosTarget.transform.position);
        }
        GetComponent<LineRenderer>().SetPosition(1,transform.position);
			
	}
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag =="Defences")
        {
            speed = 0.03f;
            MoveFlag = false;
            // counter tracks how many Defences colliders overlap, so the laser stays stopped until
            // each one has exited.
            counter++;
            effect.SetActive(true);

            // Rotationflag limits the effect's turn to the first hit of this spawn.
            RotationLaser();
        }
        if(collision.tag == "circle")
        {
            MoveFlag = false;
        }
    }
    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Defences")
        {
            counter--;
            if (counter == 0)
            {
                MoveFlag = true;
                effect.SetActive(false);
            }
        }
        if (collision.tag == "circle")
        {
            MoveFlag = true;
        }

    }
    void RotationLaser()
    {
        if (Rotationflag)
        {
            // By the effect's quadrant: upper left turns 90 degrees about +z, lower left 180,
            // lower right 90 about -z; upper right and points on an axis keep the identity
            // rotation set in OnEnable.
            if(effect.transform.position.x < 0)
            {
                if (effect.transform.position.y > 0)
                {
                    effect.transform.RotateAround(effect.transform.position, new Vector3(0, 0, -1), -90f);
                }
            }
            if (effect.transform.position.x < 0)
            {
                if(effect.transform.position.y < 0)
                {
                    effect.transform.RotateAround(effect.transform.position, new Vector3(0, 0, -1), 180f);
                }
            }
            if (effect.transform.position.x >0)
            {
                if (effect.transform.position.y <0)
                {
                    effect.transform.RotateAround(effect.transform.position, new Vector3(0, 0, -1), 90f);
                }
            }
            Rotationflag = false;
        }
    }
    void OnDisable()
    {
        effect.SetActive(false);
    }
}
