/*
 * Base for every ball type. Each enabled ball caches its Transform, finds BuilderList and ReeVoo's
 * position, then moves toward that point every physics step. Subclasses call base.OnEnable, then
 * set Ballfunc and speed, and call Bomb on a hit. Bomb spawns the effect, plays the sound for
 * Ballfunc and recycles the object. When disabled during GameRunning, a ball calls
 * BuilderController.ResumeBuilder with BuilderInfo and leaves GameManager.BallList.
 */
using System.Collections.Generic;
using UnityEngine;
public abstract class Ball : MonoBehaviour
{
    public GameObject Score;//分数
    protected GameObject sc;//拷贝
    public GameObject effects;//球爆炸产生的特效
    public GameObject Builder;
    //球功能的枚举类型，可以用switch判断要执行哪些功能
    public enum BallFunction
    {
        BLACK,//黑弹
        BLACKSPEEDUP,//加速黑弹
        BLACKSTRENGTH,//增强弹
        BLACKCLOUD,//云雾
        BLACKFLASH,//眩晕
        BLACKFREEZE,//冰冻
        BLACKDOUBLE,//双倍术
        BLACKROTATION,//旋转术
        RED,//红球，+5
        YELLOW,//黄球，+3
        SHIELD,//护盾
        RECOVER, //恢复护盾
        DOUBLE,//双倍
    };

    public BallFunction Ballfunc;//球所拥有的功能

    public float speed;//球的运动速度
    protected Transform tran;//缓存可以加快执行速率
    public Vector3 towards;//球的目标位置
    /// <summary>
    /// Holds the two values passed to ResumeBuilder on disable; a slot 0 below zero means no
    /// builder is resumed.
    /// </summary>
    public int[] BuilderInfo = new int[2];

    protected virtual void OnEnable()
    {
        tran = GetComponent<Transform>();//tran相当于transform，反正就是获取组件
        Builder = GameObject.Find("BuilderList");
        // The target is read once here, so a ball keeps heading for where ReeVoo stood when it was
        // enabled.
        towards = GameObject.Find("ReeVoo").transform.position;
        BuilderInfo[0] = -1;//确保不触发精准的球恢复CD
    }
    /// <summary>
    /// MoveTowards moves at most speed units per fixed step, not per second; speed 0.0077 at a 0.02
    /// s step is about 0.385 units per second.
    /// </summary>
    protected virtual void FixedUpdate()
    {
        //球的运动公式
        tran.position = Vector2.MoveTowards(tran.position, towards, speed);
    }
    //定义全局的爆炸特效
    public void Bomb(float time)
    {
        // The effect is destroyed after time seconds, which is why the cloud and flash balls pass
        // 5 and 8 while the others pass 0.5.
        if (effects != null)//判断爆炸特效是否为空
        {
            GameObject effect = Instantiate(effects, transform.position, transform.rotation);
            Destroy(effect, time);
        }
        if (Ballfunc == BallFunction.RED || Ballfunc == BallFunction.YELLOW || Ballfunc == BallFunction.DOUBLE)
        {
            MonoSingleton<AudioManager>.Instance().PlaySound(12);
        }
        if (Ballfunc == BallFunction.BLACK)
        {
            MonoSingleton<AudioManager>.Instance().PlaySound((int)GameGlobalVariable.SoundEffect.enemyBomb);
        }
        if (Ballfunc == BallFunction.BLACKSPEEDUP)
        {
            MonoSingleton<AudioManager>.Instance().PlaySound(16);
        }
        if (Ballfunc == BallFunction.BLACKCLOUD)
        {
            MonoSingleton<AudioManager>.Instance().PlaySound((int)GameGlobalVariable.SoundEffect.volatilization);
        }
        if (Ballfunc == BallFunction.BLACKSTRENGTH)
        {
            MonoSingleton<AudioManager>.Instance().PlaySound(18);
        }
        if (Ballfunc == BallFunction.BLACKFLASH)
        {
            MonoSingleton<AudioManager>.Instance().PlaySound(19);
        }
        if (Ballfunc == BallFunction.BLACKFREEZE)
        {
            MonoSingleton<AudioManager>.Instance().PlaySound(20);
        }
        if (Ballfunc == BallFunction.BLACKDOUBLE || Ballfunc == BallFunction.BLACKROTATION)
        {
            MonoSingleton<AudioManager>.Instance().PlaySound(21);
        }
        gameObject.Recycle();
    }
    protected virtual void OnDisable() 
    {
        // Outside GameRunning, as in the guide, nothing here runs, so the ball is not removed from
        // BallList.
        if (MonoSingleton<GameManager>.Instance().GameStatu == GameManager.GameState.GameRunning)
        {
            if (Builder != null && BuilderInfo[0] >= 0)
            {
                if (Ballfunc == BallFunction.BLACKSTRENGTH)
                {
                    // Only BLACKSTRENGTH passes true as the third argument.
                    Builder.GetComponent<BuilderController>().ResumeBuilder(BuilderInfo[0], BuilderInfo[1], true);
                }
                else
                {
                    Builder.GetComponent<BuilderController>().ResumeBuilder(BuilderInfo[0], BuilderInfo[1], false);
                }
            }
            MonoSingleton<GameManager>.Instance().BallList.Remove(gameObject);//从游戏控制器里的BallList里移除这个球
        }
    }
}
