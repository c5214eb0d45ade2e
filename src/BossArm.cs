/*
 * Drives one boss arm through idle, attack, deceptive and gun states. FTimer arms an attack, and
 * its end shows Area. onArmAttack then stores a target, and ChangeStateToTowards moves the IK
 * point toward it each physics step while the bone turns. ChangeStateToBack returns the arm to its
 * rest position, where it goes idle and, below level 3, the timer is rearmed. The gun sequence is
 * a chain of Invoke calls that fires 3 or 4 times.
 */
using System;
using UnityEngine;


    public class BossArm : MonoBehaviour
    {
    public enum ArmState
    {
        idle,
        attack,
        deceptive,
        Gun,
        end
    }
    public bool isTowards;
    public bool isBack;
    public GameObject Bone;
    public GameObject IK;
    public GameObject Hand;
    public GameObject Area;
    public GameObject IKpos;
    public bool RotationTowards;
    /// <summary>
    /// Delay in seconds for the first FTimer run; inside this class Time names this field, not
    /// UnityEngine.Time.
    /// </summary>
    public float Time;
    public GunBullet b;
    public SperateBalll sb;
    public GameObject BulletPos;
    /// <summary>
    /// Shots left in the current gun sequence, set by onGunMoveEnd, decremented by onGunFire and
    /// read by onGunFireEnd.
    /// </summary>
    private int counter;
    private Vector3 Torwards;
    private Vector3 Back;
    private Timer FTimer;//<攻击间隔时间
    private Vector3 axis;
    public ArmState Statu;
    void OnEnable()
    {
        counter = 0;
        // Instance() is called only for its effect; the result is discarded before any Timer is
        // created.
        MonoSingleton<TimeCenter>.Instance();
        Torwards = new Vector3(0, 0, 0);
        // The IK point's position at enable time becomes the rest position the arm returns to.
        Back = IK.transform.position;
        FTimer = new Timer(Time);

        FTimer.OnEnd = onTimerEnd;
        FTimer.Start();
        if (RotationTowards)
        {
            // The bone turns about -axis while reaching and about axis while returning, so
            // RotationTowards picks which way it swings.
            axis = new Vector3(0, 0, 1);
        }
        else
        {
            axis = new Vector3(0, 0, -1);
        }
    }
    void FixedUpdate()
    {
        if (isTowards)
        {
            IK.transform.position = Vector2.MoveTowards(IK.transform.position, Torwards, Singleton<LevelManager>.Instance.ArmSpeed);
            Bone.transform.RotateAround(Bone.transform.position, -axis, Singleton<LevelManager>.Instance.ArmRespeed);

        }
        if (isBack)
        {
            IK.transform.position = Vector2.MoveTowards(IK.transform.position, Back, Singleton<LevelManager>.Instance.ArmSpeed);
            Bone.transform.RotateAround(Bone.transform.position, axis, Singleton<LevelManager>.Instance.ArmRespeed);
            // MoveTowards lands exactly on its target, so this equality holds once the IK point is
            // back.
            if (IK.transform.position == Back)
            {
                isBack = false;
                Bone.transform.localRotation = Quaternion.identity;
                IK.GetComponentInChildren<Animator>().SetTrigger("4");

               Statu = ArmState.idle;
               if (Singleton<LevelManager>.Instance.Level < 3)
                {
                    // Next attack after a random delay between ArmAttackRate and ArmAttackRate + 2
                    // seconds; from level 3 on the timer is not rearmed here.
                    FTimer.Reset(UnityEngine.Random.Range(Singleton<LevelManager>.Instance.ArmAttackRate, Singleton<LevelManager>.Instance.ArmAttackRate + 2f));
                    FTimer.Start();
                }
                
            }
        }
    }
    public void onTimerEnd()
    {
        Area.SetActive(true);
    }
    public void onArmAttack(GameObject target)
    {
        // Only an idle arm takes a new target.
        if (Statu==ArmState.idle)
        {
            Statu= ArmState.attack;
            IK.GetComponentInChildren<Animator>().SetTrigger("1");
            Hand.GetComponent<Animator>().SetTrigger("1");
            IKpos = target;
            // The target position is read once here, so a target that later moves is not followed.
            Torwards = IKpos.transform.position;
        }
        else
        {
            if (Singleton<LevelManager>.Instance.Level < 3)
            {
                // A busy arm retries after ArmAttackRate seconds, but only below level 3.
                FTimer.Reset(Singleton<LevelManager>.Instance.ArmAttackRate);
                FTimer.Start();
            }
                
        }
    }
    public void onArmdeceptive()
    {
        Statu = ArmState.deceptive;
        // Range(0, 2) gives 0 or 1, choosing one of two IK animations with equal odds.
        int s = UnityEngine.Random.Range(0, 2);
        if (s == 1)
        {
            IK.GetComponentInChildren<Animator>().SetTrigger("2");
        }
        else
        {
            IK.GetComponentInChildren<Animator>().SetTrigger("3");
        }
    }
    public void ondeceptiveEnd()
    {
        Statu = ArmState.idle;
    }
    public void onArmGun()
    {
        Statu = ArmState.Gun;
        GetComponent<Animator>().SetTrigger("1");
    }
    void onGunMoveEnd()
    {
        Hand.GetComponent<Animator>().SetTrigger("3");
        // Gives 3 or 4 shots; the first comes 3.5 seconds later.
        counter = UnityEngine.Random.Range(3, 5);
        Invoke("onGunFire", 3.5f);
    }
    void onGunFire()
    {
        Hand.GetComponent<Animator>().SetTrigger("5");
        // Decremented before the next shot is scheduled, so with counter 3 the shots come at 3.5,
        // 6.5 and 9.5 seconds and the close at 10.7.
        counter--;
        if (counter > 0)
        {
            Invoke("onGunFire", 3f);
        }
        else
        {
            Invoke("onGunClose", 1.2f);
        }

    }
    void onGunClose()
    {
        Hand.GetComponent<Animator>().SetTrigger("4");

    }
    public void onGunFireEnd()
    {
        // onGunFire decrements before the shot resolves, so the last shot sees counter 0 and
        // spawns the splitting ball instead of a bullet.
        if (counter > 0)
        {
            GunBullet bullet = b.Spawn(BulletPos.transform.position);
            // Replaces the target the ball set on enable, so the bullet flies to the world origin.
            bullet.towards = Vector3.zero;
        }
        else
        {
            SperateBalll s = sb.Spawn(BulletPos.transform.position);
            // St 1 makes the ball split after 1 second of flight; speed 0.02 is its step per
            // physics update.
            s.St = 1;
            s.speed = 0.02f;
        }
    }
    public void onGunCloseEnd()
    {
        GetComponent<Animator>().SetTrigger("2");
    }
    void onGunMoveToBeginEnd()
    {
        Statu = ArmState.idle;
    }
    public void ChangeStateToTowards()
    {
        // Called through ArmIK.Event; clearing isBack keeps the two movement branches of
        // FixedUpdate from running together.
        isTowards = true;
        isBack = false;
    }
    public void ChangeStateToBack()
    {
        isTowards = false;
        isBack = true;
        Hand.GetComponent<Animator>().SetTrigger("2");
    }
    void onFinal()
    {
        Hand.GetComponent<Animator>().SetTrigger("6");
    }
    private void OnDisable()
    {
        // Pending Invoke calls and the timer are stopped so a disabled arm fires nothing further.
        CancelInvoke("onGunFire");
        CancelInvoke("onGunClose");
        FTimer.Cancel();
        FTimer = null;
    }
}
