/*
 * Spawns the boss's attacks from fixed points left and right of centre: wind balls that alternate
 * between two kinds, a bouncing ball, and volleys of three bullets or three lasers. The volley
 * methods share one counter and one Timer. A volley starts when counter is 0 and points the
 * timer's OnEnd back at the same method. It fires once per call. On the fourth call it resets
 * counter to 0 without restarting the timer, which ends the volley.
 */
using System;
using UnityEngine;


    public class Boss : MonoBehaviour
    {
    /// <summary>
    /// Upward force for the first, second and third bullet of a volley, indexed by counter.
    /// </summary>
    private int[] Fy = { 100, 200, 250 };
    private Animator _animator;
    public BossModeBall wind;
    public BossModeBall wind0;
    public BouncinessBall Bounc;
    public BossBullet Bullet;
    public BossLaser Laser;
    private int wind0flag;
    private int windflag;
    private int counter;
    private Timer timer;
    private void Awake()
    {
        timer = new Timer(0f);

    }
    private void CreatWind0()
    {
        if (wind0flag == 0)
        {
            // Range with int arguments excludes the upper bound, so the first call picks 1 or 2 at
            // random.
            wind0flag = UnityEngine.Random.Range(1, 3);
        }
        // After the first pick the two ball kinds strictly alternate: 2 spawns wind0 and sets 1,
        // anything else spawns wind and sets 2.
        if(wind0flag == 2)
        {
            wind0.Spawn(new Vector3(-5.5f, 2.5f, 0));
            wind0flag = 1;
        }
        else
        {
            wind.Spawn(new Vector3(-5.5f, 2.5f, 0));
            wind0flag = 2;
        }
    }
    private void CreatWind()
    {
        if (windflag == 0)
        {
            windflag = UnityEngine.Random.Range(1, 3);
        }
        // Same alternation as CreatWind0 with its own flag, spawning from the right side.
        if (windflag == 2)
        {
           wind0.Spawn(new Vector3(5.5f, 2.5f, 0));
            windflag = 1;
        }
        else
        {
            wind.Spawn(new Vector3(5.5f, 2.5f, 0));
            windflag = 2;
        }
    }
    private void CreatBounc()
    {
        Bounc.Spawn(new Vector3(3, 2, 0));
    }
    void BulletLeft()
    {
        if (counter==0)
        {
            // Pointing OnEnd back at this method makes each timer expiry fire the next bullet.
            timer.OnEnd = BulletLeft;
        }
        if (counter < 3)
        {
            BossBullet script =Bullet.Spawn(new Vector3(-5.35f, 2.65f, 0));
            // For counter 0, 1 and 2 the bullet gets horizontal force 500 and upward force 100,
            // 200, then 250.
            script.addForce(500, Fy[counter]);
            MonoSingleton<AudioManager>.Instance().PlaySound((int)GameGlobalVariable.SoundEffect.enemyBullet);
            timer.Reset(2f);
            timer.Start();
            counter++;
        }
        else
        {
            // Fourth call: the timer is not restarted, so the volley stops and the counter is back
            // at 0 for the next attack.
            counter = 0;
        }
    }
    void BulletRight()
    {
        if (counter == 0)
        {
            timer.OnEnd = BulletRight;
        }
        if (counter < 3)
        {
            BossBullet script = Bullet.Spawn(new Vector3(5.35f, 2.65f, 0));
            // Negative horizontal force sends right-side bullets toward the left.
            script.addForce(-500, Fy[counter]);
            MonoSingleton<AudioManager>.Instance().PlaySound((int)GameGlobalVariable.SoundEffect.enemyBullet);
            timer.Reset(2f);
            timer.Start();
            counter++;
        }
        else
        {
            counter = 0;
        }
    }
    void LaserLeft()
    {
        if (counter == 0)
        {
            timer.OnEnd = LaserLeft;
        }
        if (counter < 3)
        {
            BossLaser script =Laser.Spawn(new Vector3(-5.23f, 2.364f, 0));
            // Each laser object is destroyed 0.8 seconds after it is spawned, well before the next
            // one 2.8 seconds later.
            Destroy(script.gameObject,0.8f);
            MonoSingleton<AudioManager>.Instance().PlaySound((int)GameGlobalVariable.SoundEffect.laserEmit);
            timer.Reset(2.8f);
            timer.Start();
            counter++;
        }
        else
        {
            counter = 0;
        }
    }
    void LaserRight()
    {
        if (counter == 0)
        {
            timer.OnEnd = LaserRight;
        }
        if (counter < 3)
        {
            BossLaser script = Laser.Spawn(new Vector3(5.23f, 2.364f, 0));
            Destroy(script.gameObject, 0.8f);
            MonoSingleton<AudioManager>.Instance().PlaySound((int)GameGlobalVariable.SoundEffect.laserEmit);
            timer.Reset(2.8f);
            timer.Start();
            counter++;
        }
        else
        {
            counter = 0;
        }
    }
    private void OnDestroy()
    {
        // The timer is cancelled before its reference is dropped so that a pending volley does not
        // continue.
        timer.Cancel();
        timer = null;
        System.GC.Collect();
    }
}
