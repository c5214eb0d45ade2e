/*
 * Tracks one triangle's fill, colour and shield, and reacts to balls staying in its trigger.
 * Colour balls fill it red or orange, and shield balls give it a one-hit shield and switch its
 * tag. Black or time-stop balls either use up the shield or destroy the triangle until a timer
 * restores it. After each ball, onStatuChanged updates the colour sprite and notifies both linked
 * DefControllers through SendMessage; the ball is then exploded and recycled. Resume returns
 * everything to the state captured in Start.
 */
using UnityEngine;

public class TriangleController : MonoBehaviour
{
    public enum ColorStatusEffect
    {
        Empty,
        Red,
        Orange
    }
    public enum StatusEffect
    {
        Empty,
        Half,   
        Full
    }
    public GameObject[] Def;
    public bool isActive;
    private bool isShield;
    public Animator _animator;
    public float Speed;      //对应速度，改为全局变量
    public StatusEffect Statu;
    private ColorStatusEffect InitStatu;
    public ColorStatusEffect ColorStatu;

    public Sprite[] ColorSprites;
    private Sprite initsprite;
    private Transform tran;

    void Start()
    {
        tran = GetComponent<Transform>();
        _animator = GetComponent<Animator>();
        // Speed is the restore delay in seconds after destruction and overrides any Inspector
        // value.
        Speed = 4.2f;
        isActive = true;
        isShield = false;
        // Captures the Inspector colour and sprite so Resume can put them back.
        InitStatu = ColorStatu;
        initsprite = tran.GetComponent<SpriteRenderer>().sprite;
    }

    void OnTriggerStay2D(Collider2D collision)
    {
        // An inactive triangle ignores every ball, so hits during the restore delay pass through.
        if (isActive)
        {
            if (collision.tag == "blackball" || collision.tag == "timestop")
            {
                // A shield absorbs one hit: the tag returns to triangle and the triangle survives.
                if (isShield)
                {
                    isShield = false;
                    _animator.SetBool("Shield", false);
                    _animator.SetBool("Normal", true);
                    transform.tag = "triangle";
                    // BLACKSTRENGTH breaks the shield and resets Combo, BLACKDOUBLE adds to
                    // BossCombo, and any other black ball counts as a defence.
                    if (collision.GetComponent<Ball>().Ballfunc == Ball.BallFunction.BLACKSTRENGTH)
                    {
                        GameManager.Instance().Combo = 0;
                    }else if (collision.GetComponent<Ball>().Ballfunc!=Ball.BallFunction.BLACKDOUBLE)
                    {
                        GameManager.Instance().Defence++;
                        GameManager.Instance().Combo++;
                    }
                    else
                    {
                        GameManager.Instance().BossCombo++;
                    }
                    if (GameManager.Instance().Combo != 0 && collision.GetComponent<Ball>().Ballfunc != Ball.BallFunction.BLACKDOUBLE)
                    {
                        GameObject.Find("GamePanel").GetComponent<GamePanel>().ComboX();
                    }
                }
                else
                {
                    onTriangleDestory();
                }
            }
            if (collision.tag == "ball")
            {
                //接到颜色球的变化
                if (collision.GetComponent<Ball>().Ballfunc==Ball.BallFunction.RED)
                {
                    // Switching between red and orange counts as a colour exchange; filling from
                    // empty does not.
                    if(ColorStatu == ColorStatusEffect.Orange)
                    {
                        GameManager.Instance().ColorExChange += 1;
                    }
                    ColorStatu = ColorStatusEffect.Red;
                    Statu = StatusEffect.Full;
                }
                if (collision.GetComponent<Ball>().Ballfunc == Ball.BallFunction.YELLOW)
                {
                    if (ColorStatu == ColorStatusEffect.Red)
                    {
                        GameManager.Instance().ColorExChange += 1;
                    }
                    ColorStatu = ColorStatusEffect.Orange;
                    Statu = StatusEffect.Full;
                }
                // A shield ball changes neither colour nor fill, but still goes through the status
                // update below.
                if (collision.GetComponent<Ball>().Ballfunc == Ball.BallFunction.SHIELD)
                {
                    //播放声音
                    AudioManager.Instance().PlaySound(13);
                    _animator.SetBool("Shield", true);
                    _animator.SetBool("Normal", false);
                    isShield = true;
                    transform.tag = "shieldtri";
                }
            }
            //防守状态变换
            if (collision.tag == "blackball" || collision.tag == "timestop" || collision.tag=="ball")
            {
                //判断变换条件
                onStatuChanged();
                // All three accepted tags are read through GetComponent<Ball>; Bomb gets 5 for
                // cloud, 8 for flash and 0.5 for every other ball.
                if(collision.GetComponent<Ball>().Ballfunc==Ball.BallFunction.BLACKCLOUD)
                {
                    //云
                    collision.GetComponent<Ball>().Bomb(5f);
                }else if (collision.GetComponent<Ball>().Ballfunc == Ball.BallFunction.BLACKFLASH)
                {
                    //闪光
                    collision.GetComponent<Ball>().Bomb(8f);
                }
                else 
                {
                    collision.GetComponent<Ball>().Bomb(0.5f);
                }
                collision.gameObject.Recycle();
            }
        }
    }
    public void onTriangleDestory()
    {
        // Destruction empties colour and fill and resets Combo; isActive false blocks hits until
        // SetActive runs Speed seconds later.
        GameManager.Instance().Combo = 0;
        Statu = StatusEffect.Empty;
        ColorStatu = ColorStatusEffect.Empty;
        isActive = false;
        _animator.SetBool("Explo", true);
        _animator.SetBool("Normal", false);
        //判断变换条件
        onStatuChanged();
        // Invoked by method name, so SetActive must keep that name for this call and for Resume's
        // CancelInvoke.
        Invoke("SetActive", Speed);
     }

    public void onShieldDestory()
    {
        // Called from HitBurst; removes the shield without counting a defence or touching Combo.
        isShield = false;
        _animator.SetBool("Shield", false);
        _animator.SetBool("Normal", true);
        transform.tag = "triangle";
    }

    private void SetActive()
    {
        //将三角复原
        isActive = true;
        // Restores the animation only; Statu and ColorStatu stay empty until a colour ball refills
        // them.
        _animator.SetBool("Normal", true);
        _animator.SetBool("Explo", false);
    }
    private void onStatuChanged()
    {
        // Half has no case, so its sprite is left as it is; a Full state that is not Red shows
        // ColorSprites[2].
        switch (Statu)
        {
            //判断是否为空
            case StatusEffect.Empty:
                tran.Find("colorstatu").GetComponent<SpriteRenderer>().sprite = null;
                break;
            case StatusEffect.Full:
                //判断变化结果
                if(ColorStatu==ColorStatusEffect.Red)
                {
                    tran.Find("colorstatu").GetComponent<SpriteRenderer>().sprite = ColorSprites[0];
                }
                else
                {
                    tran.Find("colorstatu").GetComponent<SpriteRenderer>().sprite = ColorSprites[2];
                }
                break;
        }
        //将其传给防守
        Def[0].SendMessage("onDefStatus");
        // Both defences re-evaluate after every change; SendMessage reaches their private
        // onDefStatus by name.
        Def[1].SendMessage("onDefStatus");
    }

    public void Resume()
    {
        // Cancels a pending restore so it cannot fire after this reset.
        CancelInvoke("SetActive");
        isActive = true;
        isShield = false;
        transform.tag = "triangle";
        _animator.SetBool("Explo", false);
        _animator.SetBool("Shield", false);
        _animator.SetBool("Normal", true);
        // Marks the triangle Full with its starting colour, then refreshes the sprite and both
        // defences.
        Statu = StatusEffect.Full;
        ColorStatu = InitStatu;
        tran.GetComponent<SpriteRenderer>().sprite = initsprite;
        tran.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
        onStatuChanged();
    }
}
