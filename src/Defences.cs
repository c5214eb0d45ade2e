/*
 * Reacts to trigger overlaps with this object by the other collider's tag, and since the checks
 * are separate ifs every matching branch runs. Balls tagged blackball or timestop are bombed while
 * the parent's Circle_0 is not over. Wind balls are halted and removed while a message goes to the
 * object named Ban. Arm and Defences hits fire one of two camera animator triggers.
 */
using UnityEngine;
using UnityEngine.UI;

public class Defences : MonoBehaviour
{
    public GameObject Camera;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "blackball" || collision.tag == "timestop")
        {
            // Finds Circle_0 through the parent on every hit, so this object needs a parent whose
            // child Circle_0 holds a BossCircle.
            if (!transform.parent.Find("Circle_0").GetComponent<BossCircle>().isOver)
            {
                collision.GetComponent<BossModeBall>().Bomb(0.5f);
            }
        }

        if (collision.tag == "wind")
        {
            collision.GetComponent<BossModeBall>().speed = 0;
            collision.GetComponent<Animator>().SetTrigger("die");
            // Speed is zeroed and die is triggered first, so the ball stays put for the 0.7 s
            // before it is destroyed.
            Destroy(collision.gameObject, 0.7f);
            //转向
            if(collision.transform.position.x > 0)
            {
                GameObject.Find("Ban").GetComponent<Ban>().SendMessage("Rightstatu");

            }
            else
            {
                GameObject.Find("Ban").GetComponent<Ban>().SendMessage("Leftstatu");
            }
        }

        if (collision.tag == "wind1")
        {
            collision.GetComponent<BossModeBall>().speed = 0;
            collision.GetComponent<Animator>().SetTrigger("die");
            Destroy(collision.gameObject, 0.7f);
            //转向
            GameObject.Find("Ban").GetComponent<Ban>().SendMessage("autoChangeDef");
        }

        if(collision.tag == "arm")
        {
            collision.gameObject.GetComponentInParent<BossArm>().ChangeStateToBack();
            // Picks trigger 1 or 2 with even odds.
            if(Random.Range(0f,1f) < 0.5)
            {
                Camera.GetComponent<Animator>().SetTrigger("1");
            }
            else
            {
                Camera.GetComponent<Animator>().SetTrigger("2");
            }
            collision.gameObject.GetComponent<BossHand>().transform.GetChild(7).gameObject.SetActive(true);
            
        }

        if(collision.tag == "Defences")
        {
            if (Random.Range(0f, 1f) < 0.5)
            {
                Camera.GetComponent<Animator>().SetTrigger("1");
            }
            else
            {
                Camera.GetComponent<Animator>().SetTrigger("2");
            }
        }

    }
}
