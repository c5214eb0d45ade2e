/*
 * Spawns the game's balls by choosing a free Builder and calling its CreateBall with a numeric
 * ball type. Repeating Timer callbacks drive all spawning: each generator picks a builder through
 * ChoseBuilder, spawns, then re-arms its own timer with a new random delay. Special-ball timers
 * usually just set a one-shot flag that the next black-ball tick consumes. Builders are reserved
 * through their Statu and counter fields; ResumeBuilder and FatBallDestory release them. Public
 * handlers for time stop, attack, pause and boss mode pause or resume the timers as a group and
 * take the on-screen balls out of GameManager.BallList.
 */
using System.Collections.Generic;
using UnityEngine;


public class BuilderController : MonoBehaviour {
    [SerializeField]
    public List<GameObject> BuilderList1;
    public List<GameObject> BuilderList2;
    public List<GameObject> BuilderList3;
    public List<GameObject> BuilderList4;
    /// <summary>
    /// Built in Awake from the four serialized lists, so the outer index is the quadrant number 0
    /// to 3; builders in a quadrant are addressed with indexes 0 to 6.
    /// </summary>
    private List<List<GameObject>> BuilderList;

    /// <summary>
    /// Indexed by FatBallQuadrant, which is only ever 0 or 1.
    /// </summary>
    public List<GameObject> FatBallBuiderList;
    /// <summary>
    /// Indexed by BossIndex, which EyeGenerator keeps within 0 to 11.
    /// </summary>
    public List<GameObject> BossBuilderList;

    /// <summary>
    /// A countdown that turns an ordinary yellow or red tick into a shield ball; isRed chooses
    /// which generator advances it (0 for yellow, 1 for red).
    /// </summary>
    private struct ShieldData
    {
        public int Counter;
        public int Max;
        public int isRed;
    };

    /// <summary>
    /// Entry 0 spawns ball type 2 when it fires and entry 1 spawns ball type 3.
    /// </summary>
    ShieldData[] Shield = new ShieldData[2];
    private Timer YellowBallTimer;
    private Timer BlackBallTimer;
    private Timer RedBallTimer;
    private Timer SpeedBallTimer;
    private Timer HitBallTimer;
    private Timer FlashBallTimer;
    private Timer CloudBallTimer;
    private Timer ClockTimer;
    private Timer RotationTimer;
    private Timer DoubleTimer;
    private Timer AttackTimer;
    private Timer EyeTimer;
    /// <summary>
    /// State for ChoseQuadrant; Quadrant holds the last quadrant returned.
    /// </summary>
    bool QuadrantFlag;
    int Quadrant;
    int BossIndex;
    /// <summary>
    /// Per quadrant, the builder index chosen last; the next pick in that quadrant steps 2 or 3
    /// places ahead of it.
    /// </summary>
    int[] BuilderIndex = new int[4];
    bool ClockFlag = false;
    /// <summary>
    /// The fat ball hidden and held here while attack or boss mode has emptied BallList; it is put
    /// back by OnDefence or OnBossModelCancel.
    /// </summary>
    GameObject FatBallOJ = null;
    /// <summary>
    /// HitBall, FlashBall and RotationBallFlag are one-shot requests set by their timers and
    /// cleared by the next BlackballGenerator tick.
    /// </summary>
    bool HitBall = false;
    bool RotationBallFlag = false;
    /// <summary>
    /// Counts hit-ball ticks toward the next fat ball; it stops counting while FatBall is true.
    /// </summary>
    int HitBallCounter = 0;
    bool FlashBall = false;
    bool FatBall = false;
    int FatBallQuadrant = 0;
    /// <summary>
    /// The order of the Add calls fixes the quadrant numbers that all other methods use.
    /// </summary>
    void Awake()
    {
        BuilderList = new List<List<GameObject>>();
        BuilderList.Add(BuilderList1);
        BuilderList.Add(BuilderList2);
        BuilderList.Add(BuilderList3);
        BuilderList.Add(BuilderList4);
    }
    // Use this for initialization
    void Start () {
        Shield[0].Counter = 0;
        Shield[0].isRed = 0;
        // Integer Random.Range excludes its upper bound, so this is 3, while Shield[1] starts
        // between 12 and 17.
        Shield[0].Max = Random.Range(3, 4);


        Shield[1].Counter = 0;
        Shield[1].isRed = 1;
        Shield[1].Max = Random.Range(12, 18);

        FatBallOJ = null;
        foreach(int index in BuilderIndex)
        {
            BuilderIndex[index] = 0;
        }
        // Random starting quadrant and boss position, so the spawn pattern differs each game.
        Quadrant = Random.Range(0, 4);
        BossIndex = Random.Range(0, 12);
        // The first yellow, red and black balls arrive within one second; the later delays come
        // from LevelManager.
        YellowBallTimer = new Timer(Random.Range(0, 1f));
        RedBallTimer = new Timer(Random.Range(0f, 1f));
        BlackBallTimer = new Timer(Random.Range(0, 1f));
        // The special timers use fixed first delays here; their callbacks re-arm them with random
        // delays.
        SpeedBallTimer = new Timer(12);
        HitBallTimer = new Timer(52);
        FlashBallTimer = new Timer(76);
        CloudBallTimer = new Timer(34);
        ClockTimer = new Timer(7);
        RotationTimer = new Timer(104);
        DoubleTimer = new Timer(38);
        AttackTimer = new Timer(2.5f);
        EyeTimer = new Timer(2);

        // Each generator restarts its own timer, which makes every timer here a repeating spawner;
        // ClockTimer is the exception and ends the time-stop effect.
        YellowBallTimer.OnEnd += YellowBallGenerator;
        RedBallTimer.OnEnd += RedBallGenerator;
        BlackBallTimer.OnEnd += BlackballGenerator;
        SpeedBallTimer.OnEnd += SpeedBallGenerator;
        HitBallTimer.OnEnd += HitBallGenerator;
        FlashBallTimer.OnEnd += FlashBallGenerator;
        CloudBallTimer.OnEnd += CloudBallGenerator;
        ClockTimer.OnEnd += onTimerResume;
        RotationTimer.OnEnd += RotationBallGenerator;
        DoubleTimer.OnEnd += DoubleScoreGenerator;
        AttackTimer.OnEnd += AttackModeGenerator;
        EyeTimer.OnEnd += EyeGenerator;

        // Only these three spawners start at once; the others wait for OnBallTimeStart,
        // onTimerPause, OnAttack or OnBossModel.
        YellowBallTimer.Start();
        RedBallTimer.Start();
        BlackBallTimer.Start();
        // Without PrimaryFlag the special balls start at once and the level is raised twice;
        // otherwise OnBallTimeStart is left to an outside caller.
        if (!GameSettings.Instance.PrimaryFlag)
        {
            OnBallTimeStart();
            Singleton<LevelManager>.Instance.LevelUp();
            Singleton<LevelManager>.Instance.LevelUp();
        }
    }
	
	void FixedUpdate () {
        // Checked on every physics step, so no spawn callback fires once the game is over.
        if(MonoSingleton<GameManager>.Instance().GameStatu == GameManager.GameState.GameOver)
        {
            YellowBallTimer.Pause();
            RedBallTimer.Pause();
            BlackBallTimer.Pause();
            SpeedBallTimer.Pause();
            HitBallTimer.Pause();
            FlashBallTimer.Pause();
            CloudBallTimer.Pause();
            RotationTimer.Pause();
            DoubleTimer.Pause();
            EyeTimer.Pause();
        }
	}






    //************************球生成后回调函数****************************// 
    public void OnBallTimeStart()
    {
        // Starts the six special-ball timers; the yellow, red and black timers are already started
        // by Start.
        SpeedBallTimer.Start();
        HitBallTimer.Start();
        CloudBallTimer.Start();
        FlashBallTimer.Start();
        DoubleTimer.Start();
        RotationTimer.Start();
    }
    /// <summary>
    /// Spawns an ordinary yellow ball (type 0), or a shield ball when a yellow-owned shield
    /// countdown runs out, then re-arms itself.
    /// </summary>
    private void YellowBallGenerator()
    {
        bool flag = true;
        int quadrant = 0;
        int index = 0;
        // Case 0 accepts a builder whose Statu is below 2 or equal to 4, so it can still use
        // builders reserved for a fat ball.
        ChoseBuilder(0, ref quadrant, ref index);
        for(int i = 0; i < 2; ++i)
        {
            if (Shield[i].isRed == 0)
            {
                // Shield counters only advance after level 1, so no shield balls appear on the
                // first level.
                if(Singleton<LevelManager>.Instance.Level > 1)
                    Shield[i].Counter++;
                if (Shield[i].Counter >= Shield[i].Max)
                {
                    Shield[i].Counter = 0;
                    Shield[i].isRed = Random.Range(0, 1);
                    // The new limit for shield 0 is 3 (range 3 to 4, exclusive), and for shield 1
                    // it is 7 to 13 (range 7 to 14).
                    Shield[i].Max = Random.Range(3 + i * 4, 4 + i * 10);
                    BuilderList[quadrant][index].GetComponent<Builder>().CreateBall(2 + i);
                    flag = false;
                    // At most one shield ball is made per tick, and it takes the place of the
                    // ordinary ball.
                    break;
                }
            }
        }
        if (flag)
        {
            BuilderList[quadrant][index].GetComponent<Builder>().CreateBall(0);
        }
        // The delay is drawn between the current level's MinTime and MaxTime, so harder levels
        // spawn faster.
        YellowBallTimer.Reset(Random.Range(Singleton<LevelManager>.Instance.MinTime, Singleton<LevelManager>.Instance.MaxTime));
        YellowBallTimer.Start();
    }
    /// <summary>
    /// Mirrors YellowBallGenerator for shields with isRed 1, spawning ball type 1 when no shield
    /// fires.
    /// </summary>
    private void RedBallGenerator()
    {
        bool flag = true;
        int quadrant = 0;
        int index = 0;
        ChoseBuilder( 0, ref quadrant, ref index);
        for (int i = 0; i < 2; ++i)
        {
            if (Shield[i].isRed == 1)
            {
                if (Singleton<LevelManager>.Instance.Level > 1)
                    Shield[i].Counter++;
                if (Shield[i].Counter >= Shield[i].Max)
                {
                    Shield[i].Counter = 0;
                    Shield[i].isRed = Random.Range(0, 1);
                    Shield[i].Max = Random.Range(3 + i * 4, 4 + i * 10);
                    BuilderList[quadrant][index].GetComponent<Builder>().CreateBall(2 + i);
                    flag = false;
                    break;
                }
            }
        }
        if (flag)
        {
            BuilderList[quadrant][index].GetComponent<Builder>().CreateBall(1);
        }
        RedBallTimer.Reset(Random.Range(Singleton<LevelManager>.Instance.MinTime, Singleton<LevelManager>.Instance.MaxTime));
        RedBallTimer.Start();
    }

    /// <summary>
    /// Spawns a hit, flash or rotation ball if one has been requested, in that priority order, or
    /// an ordinary black ball (type 5) otherwise; each tick consumes at most one request.
    /// </summary>
    void BlackballGenerator()
    {
        int quadrant = 0;
        int index = 0;
        if (HitBall)
        {
            // Case 3 also reserves the builders on both sides of the chosen one for the wide hit
            // ball.
            ChoseBuilder( 3, ref quadrant, ref index);
            BuilderList[quadrant][index].GetComponent<Builder>().CreateBall(11);
            HitBall = false;
        }
        else if(FlashBall)
        {
            ChoseBuilder(1, ref quadrant, ref index);
            BuilderList[quadrant][index].GetComponent<Builder>().CreateBall(7);
            FlashBall = false;
        }
        else if(RotationBallFlag)
        {
            // Ball code 5 falls to the default branch of ChoseBuilder, so any builder is accepted.
            ChoseBuilder(5, ref quadrant, ref index);
            BuilderList[quadrant][index].GetComponent<Builder>().CreateBall(8);
            RotationBallFlag = false;
        }
        else
        {
            ChoseBuilder(1, ref quadrant, ref index);
            BuilderList[quadrant][index].GetComponent<Builder>().CreateBall(5);
        }
        BlackBallTimer.Reset(Random.Range(Singleton<LevelManager>.Instance.BlackMinTime, Singleton<LevelManager>.Instance.BlackMaxTime));
        BlackBallTimer.Start();
    }

    /// <summary>
    /// Case 2 accepts only builders with Statu below 1; the integer range below gives a next delay
    /// of 8 to 11 seconds.
    /// </summary>
    void SpeedBallGenerator()
    {
        int quadrant = 0;
        int index = 0;
        ChoseBuilder(2,ref quadrant, ref index);
        BuilderList[quadrant][index].GetComponent<Builder>().CreateBall(9);
        SpeedBallTimer.Reset(Random.Range(8,12));
        SpeedBallTimer.Start();
    }
    /// <summary>
    /// On every third tick while no fat ball is active, reserves three builders and schedules a fat
    /// ball; every tick also requests a hit ball.
    /// </summary>
    void HitBallGenerator()
    {
        if (!FatBall)
            HitBallCounter++;
        if (HitBallCounter >= 3)
        {
            HitBallCounter = 0;
            FatBall = true;
            // A value of 1 maps to quadrant 3 and 0 maps to quadrant 0, so the fat ball only uses
            // those two quadrants.
            FatBallQuadrant = Random.Range(0, 2);
            for (int i = 0; i < 3; ++i)
            {
                if (FatBallQuadrant == 1)
                {
                    // Statu 4 with an extra counter keeps builders 0 to 2 reserved: yellow and red
                    // balls still use them, while other ball kinds skip them.
                    BuilderList[3][i].GetComponent<Builder>().Statu = 4;
                    BuilderList[3][i].GetComponent<Builder>().counter += 1;
                }
                else
                {
                    BuilderList[FatBallQuadrant][i].GetComponent<Builder>().Statu = 4;
                    BuilderList[FatBallQuadrant][i].GetComponent<Builder>().counter += 1;
                }

            }
            // The fat ball appears three seconds later; OnAttack cancels this pending call.
            Invoke("FatBallGenerator", 3);
        }
        // Consumed by the next BlackballGenerator tick, which then spawns ball type 11.
        HitBall = true;
        HitBallTimer.Reset(Random.Range(14f, 16f));
        HitBallTimer.Start();
    }
    /// <summary>
    /// Only raises the request; BlackballGenerator spawns the rotation ball (type 8) on its next
    /// tick.
    /// </summary>
    void RotationBallGenerator()
    {
        RotationBallFlag = true;
        RotationTimer.Reset(Random.Range(18f, 20f));
        RotationTimer.Start();
    }
    void FatBallGenerator()
    {
        // Uses FatBallQuadrant as it was when HitBallGenerator fired.
        FatBallBuiderList[FatBallQuadrant].GetComponent<Builder>().CreateBall(10);
    }
    /// <summary>
    /// Releases the three builders reserved for the fat ball. FatBallQuadrant + 2 is 3 when the
    /// value is 1, which is the same quadrant HitBallGenerator reserved. Statu is set to Free
    /// without checking counter.
    /// </summary>
    public void FatBallDestory()
    {
        FatBall = false;
        for (int i = 0; i < 3; ++i)
        {
            if (FatBallQuadrant == 1)
            {
                BuilderList[FatBallQuadrant + 2][i].GetComponent<Builder>().Statu = (int)Builder.State.Free;
                BuilderList[FatBallQuadrant + 2][i].GetComponent<Builder>().counter -= 1;
            }
            else
            {
                BuilderList[FatBallQuadrant][i].GetComponent<Builder>().Statu = (int)Builder.State.Free;
                BuilderList[FatBallQuadrant][i].GetComponent<Builder>().counter -= 1;
            }
        }
    }
    /// <summary>
    /// Only raises the request; BlackballGenerator spawns the flash ball (type 7).
    /// </summary>
    void FlashBallGenerator()
    {
        FlashBall = true;
        FlashBallTimer.Reset(Random.Range(16f, 18f));
        FlashBallTimer.Start();
    }
    /// <summary>
    /// Spawns a double-score ball (type 4) on a builder accepted by case 1, that is Statu below 3.
    /// </summary>
    void DoubleScoreGenerator()
    {
        int quadrant = 0;
        int index = 0;
        ChoseBuilder(1,ref quadrant, ref index);
        BuilderList[quadrant][index].GetComponent<Builder>().CreateBall(4);
        DoubleTimer.Reset(Random.Range(8f, 14f));
        DoubleTimer.Start();
    }
    /// <summary>
    /// Spawns a cloud ball (type 6) every 6 to 10 seconds on a builder accepted by case 1.
    /// </summary>
    void CloudBallGenerator()
    {
        int quadrant = 0;
        int index = 0;
        ChoseBuilder(1, ref quadrant, ref index);
        BuilderList[quadrant][index].GetComponent<Builder>().CreateBall(6);
        CloudBallTimer.Reset(Random.Range(6f, 10f));
        CloudBallTimer.Start();
    }
    /// <summary>
    /// During attack mode, each tick spawns eight balls: a speed ball in slot 3, a hit ball in slot
    /// 7 and black or cloud balls in the other slots.
    /// </summary>
    void AttackModeGenerator()
    {
        int quadrant = 0;
        int index = 0;
        for (int i = 0; i < 8; ++i)
        {
            if (i == 3)
            {
                ChoseBuilder(2, ref quadrant, ref index);
                BuilderList[quadrant][index].GetComponent<Builder>().CreateBall(9);
            }
            else if (i == 7)
            {
                ChoseBuilder(3, ref quadrant, ref index);
                BuilderList[quadrant][index].GetComponent<Builder>().CreateBall(11);
            }
            else
            {
                ChoseBuilder(1, ref quadrant, ref index);
                // Integer range, so each of these balls is type 5 or 6.
                BuilderList[quadrant][index].GetComponent<Builder>().CreateBall(Random.Range(5,7));
            }
        }

        // Later waves come every 2 seconds, after the 2.5-second first delay set in Start and
        // OnDefence.
        AttackTimer.Reset(2);

        AttackTimer.Start();
    }
    void EyeGenerator()
    {
        // If the game is not running the timer is not re-armed, so eye spawning stops until
        // OnBossModel starts it again.
        if (MonoSingleton<GameManager>.Instance().GameStatu == GameManager.GameState.GameRunning)
        {
            // Steps 2 or 3 boss builders around a ring of 12, for example 10 + 3 = 13 wraps to 1.
            BossIndex += Random.Range(2, 4);
            if (BossIndex > 11)
                BossIndex -= 12;
            BossBuilderList[BossIndex].GetComponent<Builder>().CreateBall(13);


            EyeTimer.Reset(Random.Range(Singleton<LevelManager>.Instance.BossMin, Singleton<LevelManager>.Instance.BossMax));
            EyeTimer.Start();
        }
    }

    /// <summary>
    /// Picks a builder for ball code Ball and returns it through quadrant and index. It keeps
    /// drawing a quadrant and an index until the builder's Statu meets the rule for that code, and
    /// records each candidate in BuilderIndex.
    /// </summary>
    void ChoseBuilder(int Ball,ref int quadrant,ref int index)
    {
        bool flag = true;

        do
        {
            quadrant = ChoseQuadrant();
            index = BuilderIndex[quadrant];
            // Steps 2 or 3 places ahead and wraps over 7 builders, for example 5 + 3 = 8 becomes
            // 1.
            index = index + Random.Range(2, 4);
            if (index > 6)
            {
                index = index - 7;
            }
            // Codes 0 to 3 set how busy a builder may be, from code 2 (Statu below 1) up to code 3
            // (below 4); any other code accepts the first builder drawn.
            switch (Ball)
            {
                case 0:
                    if (BuilderList[quadrant][index].GetComponent<Builder>().Statu < 2
                        || BuilderList[quadrant][index].GetComponent<Builder>().Statu == 4)
                    {
                        flag = false;
                    }
                    break;
                case 1:
                    if (BuilderList[quadrant][index].GetComponent<Builder>().Statu < 3)
                    {
                        flag = false;
                    }
                    break;
                case 2:

                    if (BuilderList[quadrant][index].GetComponent<Builder>().Statu < 1)
                    {
                        flag = false;
                    }
                    break;
                case 3:
                    if (BuilderList[quadrant][index].GetComponent<Builder>().Statu < 4)
                    {
                        flag = false;
                        // Moves the index into 1 to 5 so that index - 1 and index + 1 stay within
                        // 0 to 6.
                        if (index == 0)
                            index = index + 1;
                        if (index == 6)
                            index = index - 1;
                        // These neighbour reservations are the ones ResumeBuilder releases when
                        // its IsHitBall argument is true.
                        BuilderList[quadrant][index + 1].GetComponent<Builder>().counter += 1;
                        BuilderList[quadrant][index - 1].GetComponent<Builder>().counter += 1;
                        BuilderList[quadrant][index + 1].GetComponent<Builder>().Statu = 3;
                        BuilderList[quadrant][index - 1].GetComponent<Builder>().Statu = 3;
                        flag = false;
                    }
                    break;
                default:
                    flag = false;
                    break;
            }

            // Stores the index even when it was rejected, so the next try, and the next call,
            // steps on from it.
            BuilderIndex[quadrant] = index;
        } while (flag);
    }
    /// <summary>
    /// Alternates steps of +1 and +2, wrapping at 4; starting from quadrant 0 this gives 1, 3, 0,
    /// 2, 3, 1, 2, 0 and then repeats.
    /// </summary>
    private int ChoseQuadrant()
    {
        if (QuadrantFlag)
        {
            Quadrant += 2;
            QuadrantFlag = false;
        }
        else
        {
            Quadrant += 1;
            QuadrantFlag = true;
        }

        if (Quadrant > 3)
            Quadrant -= 4;
        return Quadrant;
    }

    /// <summary>
    /// Releases a builder when its ball is gone. counter works as a reference count, because one
    /// builder can be reserved both by a fat ball and by a hit ball's neighbour, and Statu goes
    /// back to Free only when the count reaches zero.
    /// </summary>
    public void ResumeBuilder(int quadrant,int index,bool IsHitBall)
    {
        BuilderList[quadrant][index].GetComponent<Builder>().counter -= 1;
        if (IsHitBall)
        {
            // A hit ball also held both neighbours, so those are released in the same way.
            BuilderList[quadrant][index + 1].GetComponent<Builder>().counter -= 1;
            BuilderList[quadrant][index - 1].GetComponent<Builder>().counter -= 1;
            if (BuilderList[quadrant][index].GetComponent<Builder>().counter == 0)
                BuilderList[quadrant][index].GetComponent<Builder>().Statu = (int)Builder.State.Free;
            if (BuilderList[quadrant][index + 1].GetComponent<Builder>().counter == 0)
                BuilderList[quadrant][index + 1].GetComponent<Builder>().Statu = (int)Builder.State.Free;
            if (BuilderList[quadrant][index - 1].GetComponent<Builder>().counter == 0)
                BuilderList[quadrant][index - 1].GetComponent<Builder>().Statu = (int)Builder.State.Free;
        }
        else
        {
            if (BuilderList[quadrant][index].GetComponent<Builder>().counter == 0)
                BuilderList[quadrant][index].GetComponent<Builder>().Statu = (int)Builder.State.Free;
        }
    }
    /// <summary>
    /// Starts the time-stop effect for 7 seconds: it pauses most spawners, the game timer and the
    /// boss timer and shows the clock panel.
    /// </summary>
    public void onTimerPause()
    {
        ClockFlag = true;
        ClockTimer.Start();
        // The yellow and red spawners are not paused, so ordinary balls keep coming during a time
        // stop.
        BlackBallTimer.Pause();
        SpeedBallTimer.Pause();
        HitBallTimer.Pause();
        FlashBallTimer.Pause();
        CloudBallTimer.Pause();
        DoubleTimer.Pause();
        RotationTimer.Pause();
        MonoSingleton<GameManager>.Instance().timer.Pause();
        GameObject.Find("GamePanel").GetComponent<GamePanel>().BossTimer.Pause();
        ClockPanel UI = Singleton<UIManager>.Instance.GetUI<ClockPanel>();
        UI.Appear();
    }
    /// <summary>
    /// Ends the time stop when ClockTimer runs out: balls tagged timestop get their motion back and
    /// their blackball tag, and the paused timers continue.
    /// </summary>
    public void onTimerResume()
    {
        ClockFlag = false;
        foreach (GameObject ball in MonoSingleton<GameManager>.Instance().BallList)
        {
            if (ball.tag == "timestop")
            {
                if(ball.GetComponent<Ball>().Ballfunc == Ball.BallFunction.BLACKROTATION)
                {
                    // A rotating ball moves through its parent's RotationBalll, so the speed is
                    // set there instead of on Ball.
                    ball.transform.parent.GetComponent<RotationBalll>().Speed = 0.006f;
                }
                else
                {
                    ball.GetComponent<Ball>().speed *= 100;
                }
                // Bullet only reacts to the blackball tag, so balls stay out of its reach until
                // they are retagged.
                ball.tag = "blackball";
            }
        }
        ClockPanel UI = Singleton<UIManager>.Instance.GetUI<ClockPanel>();
        UI.DisAppear();
        BlackBallTimer.Continue();
        SpeedBallTimer.Continue();
        HitBallTimer.Continue();
        FlashBallTimer.Continue();
        CloudBallTimer.Continue();
        DoubleTimer.Continue();
        RotationTimer.Continue();
        MonoSingleton<GameManager>.Instance().timer.Continue();
        GameObject.Find("GamePanel").GetComponent<GamePanel>().BossTimer.Continue();
        // Prepares ClockTimer for the next onTimerPause.
        ClockTimer.Reset(7);
    }
    /// <summary>
    /// Enters attack mode: it stops all spawning, ends any time stop, bombs every ball except the
    /// fat ball and starts AttackTimer waves.
    /// </summary>
    public void OnAttack()
    {
        YellowBallTimer.Pause();
        RedBallTimer.Pause();
        BlackBallTimer.Pause();
        SpeedBallTimer.Pause();
        HitBallTimer.Pause();
        CloudBallTimer.Pause();
        FlashBallTimer.Pause();
        DoubleTimer.Pause();
        RotationTimer.Pause();
        // Drops a fat ball that is scheduled but not yet spawned, and clears FatBall so
        // HitBallGenerator counts again.
        CancelInvoke("FatBallGenerator");
        FatBall = false;
        // No timestop ball is restored here, because every ball is bombed or removed just below.
        if (ClockFlag)
        {
            ClockPanel UI = Singleton<UIManager>.Instance.GetUI<ClockPanel>();
            UI.DisAppear();
            ClockFlag = false;
            ClockTimer.Reset(7);
        }
        // Goes backwards over BallList; the fat ball is hidden and kept in FatBallOJ instead of
        // being bombed.
        for (int i = MonoSingleton<GameManager>.Instance().BallList.Count - 1; i >= 0; --i)
        {
            if (MonoSingleton<GameManager>.Instance().BallList[i].tag == "fatball")
            {
                FatBallOJ = MonoSingleton<GameManager>.Instance().BallList[i];
                FatBallOJ.GetComponentInChildren<Renderer>().enabled = false;
                
            }
            else
                MonoSingleton<GameManager>.Instance().BallList[i].GetComponent<Ball>().Bomb(0.5f);
        }
        MonoSingleton<GameManager>.Instance().BallList.Clear();
        AttackPanel attackPanel = Singleton<UIManager>.Instance.GetUI<AttackPanel>();
        attackPanel.Appear();
        AttackTimer.Start();
    }
    /// <summary>
    /// Leaves attack mode: it bombs the attack-wave balls, hides the attack panel, brings back a
    /// hidden fat ball and resumes the spawners.
    /// </summary>
    public void OnDefence()
    {
        AttackTimer.Reset(2.5f);

        for (int i = MonoSingleton<GameManager>.Instance().BallList.Count - 1; i >= 0; --i)
        {
            MonoSingleton<GameManager>.Instance().BallList[i].GetComponent<Ball>().Bomb(0.5f);
        }
        MonoSingleton<GameManager>.Instance().BallList.Clear();
        AttackPanel attackPanel = Singleton<UIManager>.Instance.GetUI<AttackPanel>();
        attackPanel.DisAppear();

        // This runs after the list is cleared, so the restored fat ball is not bombed with the
        // others.
        if (FatBallOJ != null)
        {
            FatBallOJ.GetComponentInChildren<Renderer>().enabled = true;
            MonoSingleton<GameManager>.Instance().BallList.Add(FatBallOJ);
            FatBallOJ = null;
        }
        YellowBallTimer.Continue();
        RedBallTimer.Continue();
        BlackBallTimer.Continue();
        SpeedBallTimer.Continue();
        HitBallTimer.Continue();
        CloudBallTimer.Continue();
        FlashBallTimer.Continue();
        DoubleTimer.Continue();
        RotationTimer.Continue();
    }

    /// <summary>
    /// Ends any running time stop at once, as onTimerResume does but without resuming timers, then
    /// pauses every spawner.
    /// </summary>
    public void OnPouseBall()
    {
        if (ClockFlag)
        {
            foreach (GameObject ball in MonoSingleton<GameManager>.Instance().BallList)
            {
                if (ball.tag == "timestop")
                {
                    if (ball.GetComponent<Ball>().Ballfunc == Ball.BallFunction.BLACKROTATION)
                    {
                        ball.transform.parent.GetComponent<RotationBalll>().Speed = 0.006f;
                    }
                    else
                    {
                        ball.GetComponent<Ball>().speed *= 100;
                    }
                    ball.tag = "blackball";
                }
            }
            ClockPanel UI = Singleton<UIManager>.Instance.GetUI<ClockPanel>();
            UI.DisAppear();
            ClockFlag = false;
            ClockTimer.Reset(7);
        }
        YellowBallTimer.Pause();
        RedBallTimer.Pause();
        BlackBallTimer.Pause();
        SpeedBallTimer.Pause();
        HitBallTimer.Pause();
        CloudBallTimer.Pause();
        FlashBallTimer.Pause();
        DoubleTimer.Pause();
        RotationTimer.Pause();
    }

    /// <summary>
    /// Enters boss mode: it ends any time stop, pauses the game timer and hides the fat ball. Other
    /// balls are dropped from BallList without Bomb, and the eye spawner starts.
    /// </summary>
    public void OnBossModel()
    {
        if (ClockFlag)
        {
            foreach (GameObject ball in MonoSingleton<GameManager>.Instance().BallList)
            {
                if (ball.tag == "timestop")
                {
                    if (ball.GetComponent<Ball>().Ballfunc == Ball.BallFunction.BLACKROTATION)
                    {
                        ball.transform.parent.GetComponent<RotationBalll>().Speed = 0.006f;
                    }
                    else
                    {
                        ball.GetComponent<Ball>().speed *= 100;
                    }
                    ball.tag = "blackball";
                }
            }
            ClockPanel UI = Singleton<UIManager>.Instance.GetUI<ClockPanel>();
            UI.DisAppear();
            ClockFlag = false;
            ClockTimer.Reset(7);
        }
        MonoSingleton<GameManager>.Instance().timer.Pause();
        for (int i = MonoSingleton<GameManager>.Instance().BallList.Count - 1; i >= 0; --i)
        {
            if(MonoSingleton<GameManager>.Instance().BallList[i].tag == "fatball")
            {
                FatBallOJ = MonoSingleton<GameManager>.Instance().BallList[i];
                FatBallOJ.GetComponentInChildren<Renderer>().enabled = false;
            }
        }
        MonoSingleton<GameManager>.Instance().BallList.Clear();
        EyeTimer.Start();
    }
    /// <summary>
    /// Puts the eye spawner back to its 2-second delay.
    /// </summary>
    public void StopEye()
    {
        EyeTimer.Reset(2);
    }
    /// <summary>
    /// Leaves boss mode by restoring the hidden fat ball and continuing the ball spawners.
    /// </summary>
    public void OnBossModelCancel()
    {
        if (FatBallOJ != null)
        {
            FatBallOJ.GetComponentInChildren<Renderer>().enabled = true;
            MonoSingleton<GameManager>.Instance().BallList.Add(FatBallOJ);
            FatBallOJ = null;
        }
        YellowBallTimer.Continue();
        RedBallTimer.Continue();
        BlackBallTimer.Continue();
        SpeedBallTimer.Continue();
        HitBallTimer.Continue();
        CloudBallTimer.Continue();
        FlashBallTimer.Continue();
        DoubleTimer.Continue();
        RotationTimer.Continue();


    }
    /// <summary>
    /// Cancels every timer, including AttackTimer and ClockTimer, so no callback reaches this
    /// component after it is destroyed.
    /// </summary>
    void OnDestroy()
    {
        YellowBallTimer.Cancel();
        RedBallTimer.Cancel();
        BlackBallTimer.Cancel();
        SpeedBallTimer.Cancel();
        HitBallTimer.Cancel();
        FlashBallTimer.Cancel();
        CloudBallTimer.Cancel();
        AttackTimer.Cancel();
        DoubleTimer.Cancel();
        EyeTimer.Cancel();
        RotationTimer.Cancel();
        ClockTimer.Cancel();

        YellowBallTimer = null;
        RedBallTimer = null;
        YellowBallTimer = null;
        SpeedBallTimer = null;
        HitBallTimer = null;
        FlashBallTimer = null;
        CloudBallTimer = null;
        AttackTimer = null;
        DoubleTimer = null;
        EyeTimer = null;
        RotationTimer = null;
    }
}
