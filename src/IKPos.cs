/*
 * Coordinates the boss's four arms. When isdeceptive is set, a timer sends one or two idle arms
 * into a gun or feint attack. From level 3 the timer stops re-arming and a coroutine waits until
 * every arm has finished and the body is horizontal, then fires trigger 3 on all of them. Trigger
 * contacts tagged 1 to 4 deactivate the touching object and send the matching arm to attack this
 * object.
 */
using System.Collections;
using UnityEngine;

public class IKPos:MonoBehaviour
{
   public GameObject[] Arm;
   public GameObject Body;
   public bool isdeceptive;
    private Timer timer;
    private bool Ready;
    public void OnEnable()
    {
       
        if (isdeceptive)
        {
            // The delay is drawn within one of ArmGunRate.
            timer = new Timer(Random.Range(LevelManager.Instance.ArmGunRate - 1, LevelManager.Instance.ArmGunRate + 1));
            timer.OnEnd = onTimerEnd;
            timer.Start();
        }
      
    }
    /// <summary>
    /// Starting at a random arm, it visits all four in rotation; a start of 2 visits 2, 3, 0 and 1.
    /// It sends the first one or two idle arms to attack: level 0 always feints, later levels have
    /// a 50% chance of the gun. Afterwards, including when fewer arms were idle, the timer is
    /// re-armed below level 3. From level 3, Checkstatus takes over instead.
    /// </summary>
    private void onTimerEnd()
    {
        int number;
        int random = Random.Range(0, 4);
         int gunnumber = Random.Range(1, 3);
        for (int i = 0; i < 4; i++)
        {
            number = random + i;
            if (number>3)
            {
                number -= 4;
            }
            if (Arm[number].GetComponentInChildren<BossArm>().Statu== BossArm.ArmState.idle)
            {
                gunnumber--;
                if (Random.Range(0, 1f) < 0.5f&&LevelManager.Instance.Level>0)
                {
                    Arm[number].GetComponentInChildren<BossArm>().onArmGun();
                }
                else
                {
                    Arm[number].GetComponentInChildren<BossArm>().onArmdeceptive();
                }
               
                if (gunnumber == 0)
                {

                    if (LevelManager.Instance.Level < 3)
                    {
                        timer.Reset(Random.Range(LevelManager.Instance.ArmGunRate - 1, LevelManager.Instance.ArmGunRate + 1));
                        timer.Start();
                    }
                    else
                    {
                        StartCoroutine(Checkstatus());
                    }


                   
                    return;
                }
            }
           
        }
      
        if (LevelManager.Instance.Level < 3)
        {
            timer.Reset(Random.Range(LevelManager.Instance.ArmGunRate - 1, LevelManager.Instance.ArmGunRate + 1));
            timer.Start();
        }
        else
        {
            StartCoroutine(Checkstatus());
        }

    }
    /// <summary>
    /// Every 0.5 s it marks idle arms as end, so each arm is parked once it returns to idle. When
    /// all four are end and the body is horizontal, trigger 3 plays on every arm and the coroutine
    /// finishes.
    /// </summary>
    IEnumerator Checkstatus()
    {
        while (!Ready)
        {
            int counter=0;
            for (int i = 0; i < 4; i++)
            {
                if (Arm[i].GetComponentInChildren<BossArm>().Statu == BossArm.ArmState.idle)
                {
                    Arm[i].GetComponentInChildren<BossArm>().Statu = BossArm.ArmState.end;
                }
            }
            for (int i = 0; i < 4; i++)
            {
                if (Arm[i].GetComponentInChildren<BossArm>().Statu == BossArm.ArmState.end)
                {
                    counter++;
                }
            }
            if (Body.GetComponent<BossBody>().ishorizontal&&counter == 4)
            {
                Ready = true;
            }
            yield return new WaitForSeconds(0.5f);
        }
        for (int i = 0; i < 4; i++)
        {
            Arm[i].GetComponentInChildren<Animator>().SetTrigger("3");
        }
    }
    /// <summary>
    /// Tag 1 maps to Arm[0], up to tag 4 and Arm[3].
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "1")
        {
            collision.gameObject.SetActive(false);
            Arm[0].GetComponentInChildren<BossArm>().onArmAttack(gameObject);
        }
         if (collision.tag == "2")
        {
            collision.gameObject.SetActive(false);
            Arm[1].GetComponentInChildren<BossArm>().onArmAttack(gameObject);
        }
        if (collision.tag == "3")
        {
            collision.gameObject.SetActive(false);
            Arm[2].GetComponentInChildren<BossArm>().onArmAttack(gameObject);
        }
        if (collision.tag == "4")
        {
            collision.gameObject.SetActive(false);
            Arm[3].GetComponentInChildren<BossArm>().onArmAttack(gameObject);
        }
        
    }
    /// <summary>
    /// The timer exists only when isdeceptive is set, so only then is it cancelled.
    /// </summary>
    public void OnDisable()
    {
        StopAllCoroutines();
        if (isdeceptive)
        {
            timer.Cancel();
            timer = null;
        }
       
    }
}
