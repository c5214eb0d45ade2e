/*
 * Turns pointer presses into rotation of the object named "ReeVoo" and drives two speed bars and
 * the selected role's animator. Each press is recorded with the screen half it landed on, and the
 * latest press still held decides the axis. While any pointer is held, Update accelerates the spin
 * up to MaxSpeed, then counts degrees turned, and after more than a full turn lets the speed
 * decay. Releasing the last pointer gives a short spin at reduced speed around the opposite axis.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class Controller : MonoBehaviour,IPointerUpHandler,IPointerDownHandler
{
    public Camera _camera;
    public Image LeftBar;
    public Image RightBar;
    private Animator _animator;

    /// <summary>
    /// Smoothing time in seconds for the SmoothDamp of both bar fills.
    /// </summary>
    private const float SMOOTH_TIME = 0.02f;

    private const float MaxSize = 5;

    private const float MinSize = 2.5f;
    //在盒内的公转速度
    private float speed;
    //左右速度
    private float leftspeed;
    /// <summary>
    /// leftspeed and rightspeed only feed the speed bars; the actual rotation uses speed or
    /// respeed.
    /// </summary>
    private float rightspeed;
    //记录按下时间
    private float time;
    //转动角度
    private float rotation;
    //按压疲劳
    private bool TiredFlag;
    //速度下降变量与速度
    private float endtime;
    /// <summary>
    /// Velocity state that Mathf.SmoothDamp updates by ref between frames, one per bar.
    /// </summary>
    private float mMoveSpeed = 1;
    private float mRightMoveSpeed = 1;
    //是否按下
    private bool PointerDownFlag;
    //是否远离圆心
    private bool Rotationflag;
    //没有释放被新按下的Transform
    private Transform tran;
    //按下按钮数量
    private int counter;
    //松开减速
    private float respeed = 1;
    //记录ID
    List<int> pointeridlist = new List<int>();
    //记录是否反向
    Dictionary<int, bool> _dict = new Dictionary<int, bool>();

    /// <summary>
    /// Caps the release spin: endtime becomes the held time, at most 0.1 seconds.
    /// </summary>
    private float maxtime = 0.1f;

    void Start()
    {
        // Looked up by name once, so the object must exist when Start runs.
        tran = GameObject.Find("ReeVoo").transform;
        counter = 0;
        leftspeed = 0;
        rightspeed = 0;
        speed = LevelManager.Instance.CircleSpeed;
        // The animator comes from the Role entry in the parent GamePanel matching GameSettings'
        // SelectedId.
        _animator = GetComponentInParent<GamePanel>().Role[GameSettings.Instance.SelectedId].GetComponentInChildren<Animator>();
    }

    void Update()
    {
        // Outside GameRunning, input has no effect and the bars stop updating.
        if (GameManager.Instance().GameStatu == GameManager.GameState.GameRunning)
        {
            //1.长按
            if (PointerDownFlag)
            {
                if (Rotationflag)
                {
                    // The bar value is speed plus one Acceleration step while below MaxSpeed, so
                    // it shows a step ahead of the current speed.
                    leftspeed = speed;
                    rightspeed = 0;
                    if (speed <= LevelManager.Instance.MaxSpeed)
                    {
                        leftspeed += LevelManager.Instance.Acceleration;
                    }
                    //顺时针为正，逆时针为负
                    tran.RotateAround(tran.position, new Vector3(0f, 0f, -1), speed);
                }
                else
                {
                    rightspeed = speed;
                    leftspeed = 0;
                    if (speed <= LevelManager.Instance.MaxSpeed)
                    {
                        rightspeed += LevelManager.Instance.Acceleration;
                    }
                    //顺时针为正，逆时针为负
                    tran.RotateAround(tran.position, new Vector3(0f, 0f, 1), speed);
                }
                // Rotation is applied in degrees per frame, not scaled by deltaTime; time only
                // measures press length for the release spin.
                time += Time.deltaTime;
                // Once tired, speed drops 0.01 per frame down to zero and stays that way until all
                // pointers lift.
                if (TiredFlag)
                {
                    if (speed > 0)
                    {
                        speed -= 0.01f;
                    }
                    else
                    {
                        speed = 0;
                    }
                }
                else
                {
                    // Example: with CircleSpeed 1, Acceleration 0.1 and MaxSpeed 2, speed exceeds
                    // MaxSpeed after about eleven frames at about 2.1. Each frame then adds that
                    // to rotation, so passing 360 and tiring takes roughly 172 more frames.
                    if (speed <= LevelManager.Instance.MaxSpeed)
                    {
                        //按一定时间加速
                        speed += LevelManager.Instance.Acceleration;
                    }
                    else
                    {

                        rotation += speed;
                        if (rotation > 360)
                        {
                            TiredFlag = true;
                        }
                    }
                }
            }
            else
            {
                //2.松开
                if (endtime > 0)
                {
                    // endtime counts down in seconds; meanwhile the object turns respeed degrees
                    // per frame around the axis opposite to the last held direction.
                    endtime -= Time.deltaTime;
                    if (Rotationflag)
                    {
                        leftspeed = 0;
                        rightspeed = respeed;
                        tran.RotateAround(tran.position, new Vector3(0f, 0f, 1), respeed);
                    }
                    else
                    {
                        rightspeed = 0;
                        leftspeed = respeed;
                        tran.RotateAround(tran.position, new Vector3(0f, 0f, -1), respeed);
                    }
                }
                else
                {
                    // With the release spin over, both bars drain toward zero.
                    leftspeed = 0;
                    rightspeed = 0;
                }

            }
            SpeedBar();
        }
    }
    /// <summary>
    /// 速度条
    /// </summary>
    private void SpeedBar()
    {
        // Bars show speed as a fraction of MaxSpeed; Image clamps fillAmount to the 0-1 range.
        float targetfillamount1 = leftspeed / LevelManager.Instance.MaxSpeed;
        float targetfillamount2 = rightspeed / LevelManager.Instance.MaxSpeed;
        LeftBar.fillAmount = Mathf.SmoothDamp(LeftBar.fillAmount, targetfillamount1, ref mMoveSpeed, SMOOTH_TIME);
        RightBar.fillAmount = Mathf.SmoothDamp(RightBar.fillAmount, targetfillamount2, ref mRightMoveSpeed, SMOOTH_TIME);
    }

    public void OnPointerUp(PointerEventData data)
    {
        // counter counts held pointers, and the press only ends when it reaches zero.
        counter--;
        pointeridlist.Remove(data.pointerId);
        _dict.Remove(data.pointerId);
        if(counter==0)
        {
            PointerDownFlag = false;
            TiredFlag = false;
            rotation = 0;
            // Example: a press held 0.05 seconds gives endtime 0.05, while one held 2 seconds
            // gives 0.1.
            if(time>maxtime)
            {//速度回退
                endtime = maxtime;
            }
            else
            {
                endtime = time;
            }
            time = 0;
            // The release spin runs 0.2 below the speed at release, and speed resets to
            // CircleSpeed for the next press.
            respeed = speed - 0.2f;
            speed = LevelManager.Instance.CircleSpeed;
            _animator.SetBool("right", false);
            _animator.SetBool("left", false);
            _animator.SetBool("idle", true);
        }
        else
        {
            // With pointers still held, direction switches to the most recently pressed remaining
            // pointer, read from _dict.
            _dict.TryGetValue(pointeridlist[pointeridlist.Count - 1], out Rotationflag);
            if (Rotationflag)
            {
                _animator.SetBool("idle", false);
                _animator.SetBool("left", false);
                _animator.SetBool("right", true);

            }
            else
            {
                _animator.SetBool("idle", false);
                _animator.SetBool("right", false);
                _animator.SetBool("left", true);
            }
        }
    }

    public void OnPointerDown(PointerEventData data)
    {
        // Presses left of screen centre set Rotationflag false; presses at or right of centre set
        // it true.
        int sw = Screen.width / 2;
        PointerDownFlag = true;
        pointeridlist.Add(data.pointerId);
        counter++;
        // Each new press restarts acceleration from CircleSpeed and clears the turn count, even
        // while another pointer is held.
        rotation = 0;
        speed = LevelManager.Instance.CircleSpeed;
        if (data.position.x < sw)
        {
            Rotationflag = false;
            _animator.SetBool("idle", false);
            _animator.SetBool("right", false);
            _animator.SetBool("left", true);
        }
        else
        {
            Rotationflag = true;
            _animator.SetBool("idle", false);
            _animator.SetBool("left", false);
            _animator.SetBool("right", true);
        }
        // Dictionary.Add throws if this pointerId is already stored.
        _dict.Add(data.pointerId, Rotationflag);
    }
}
