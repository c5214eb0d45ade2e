/*
 * Drives one gun on a boss body. A random timer picks an attack and sets an animator trigger. The
 * animations then call Bullet, or LaserCreate followed by LaserDestroy, and those methods re-arm
 * the timer. The parent BossBody's Counter rises when an attack is chosen and falls when it
 * finishes, so it tracks attacks in progress. The body's ishorizontal sets the axis the gun aims
 * along.
 */
using UnityEngine;
using UnityEngine.UI;

public class BossGun : MonoBehaviour
{
    public Timer timer;
    public GunBullet b;
    public BossLaser Laser;
    // Each activation arms a new timer, since OnDisable drops the old one.
    void OnEnable()
    {
        TimeCenter.Instance();
        // The first attack comes 2 to 6 seconds after activation; the float overload draws from
        // that whole range.
        timer = new Timer(Random.Range(2, 6f));
        timer.OnEnd = onTimerEnd;
        timer.Start();
    }
    private void onTimerEnd()
    {
        // Balanced by the decrement in Bullet or LaserDestroy.
        GetComponentInParent<BossBody>().Counter++;
        // Laser triggers are possible only at level 1 or 2, with a 30% chance, and trigger 2 or 3
        // picks the orientation. Otherwise trigger 1 fires bullets.
        if (Random.Range(0, 1f) > 0.7f && LevelManager.Instance.Level > 0&& LevelManager.Instance.Level<3)
        {
            if (transform.parent.GetComponent<BossBody>().ishorizontal)
            {
                GetComponent<Animator>().SetTrigger("2");
             
            }
            else
            {
                GetComponent<Animator>().SetTrigger("3");
               
            }
        }
        else
        {
            GetComponent<Animator>().SetTrigger("1");
          
        }
     
       
    }
    private void Bullet()
    {
        // Level 0 fires two bullets 30% of the time; higher levels always fire one. The aim offset
        // starts at -1 on the body's axis. One bullet moves it back to 0. Two bullets use a step
        // of 2, giving -1 and then +1.
        int addnumber = 0;
        int add = 1;
        Vector3 pos = Vector3.zero;
       
        if (LevelManager.Instance.Level>0)
        {
            addnumber = 1;
        }
        else
        {
            if (Random.Range(0, 1f) > 0.7f)
            {
                addnumber = 2;
            }
            else
            {
                addnumber = 1;
            }
           
        }
        if (transform.parent.GetComponent<BossBody>().ishorizontal)
        {
            pos.x--;
        }
        else
        {
            pos.y--;
        }
        if (addnumber == 1)
        {
            if (transform.parent.GetComponent<BossBody>().ishorizontal)
            {
               pos.x++;
            }
            else
            {
                pos.y++;
            }
           
            
        }
        if (addnumber==2)
        {
            add = 2;
        }
        
        
        for (int i = 0; i < addnumber; i++)
        {
            // Bullets leave from child 3's position.
            var bullet = b.Spawn(transform.GetChild(3).position);
            bullet.towards = pos;
            if (transform.parent.GetComponent<BossBody>().ishorizontal)
            {
                pos.x += add;
            }
            else
            {
                pos.y += add;
            }
        }
        GetComponentInParent<BossBody>().Counter--;
        // The next volley waits between BodyGunRate and BodyGunRate + 2 seconds.
        float random = Random.Range(LevelManager.Instance.BodyGunRate, LevelManager.Instance.BodyGunRate+2);
        timer.Reset(random);
        timer.Start();
    }
    private void LaserCreate()
    {
        var laser = Laser.Spawn(transform.GetChild(3).position);
        laser.PosTarget = transform.GetChild(3).gameObject;
        // LaserDestroy recycles child index 5, so the laser is parented here to be found at that
        // index.
        laser.transform.parent = transform;
       
    }
    private void LaserDestroy()
    {
        transform.GetChild(5).Recycle();
        GetComponentInParent<BossBody>().Counter--;
        // After a laser, the next attack waits 3 to 5 seconds.
        float random = Random.Range(3f, 5f);
        timer.Reset(random);
        timer.Start();
    }
    private void OnDisable()
    {

        // Cancels the timer so a disabled gun stops firing; OnEnable makes a new one on the next
        // activation.
        timer.Cancel();
        timer = null;
    }
}
