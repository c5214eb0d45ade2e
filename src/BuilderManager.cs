/*
 * Runs the boss mode waves. Start builds the timers and the boss object, and ChooseLevel then
 * starts the stage for BossLevel. NormalTimer spawns balls from the builders in BossBuilderList in
 * short bursts separated by longer pauses. One stage timer per boss level steps Level through
 * sub-stages, changing ball type, burst size and pauses, then advances BossLevel and starts the
 * next stage's timer. SpecialTimer drives the boss's animated attacks. The last stage stops normal
 * spawns and raises LevelManager's boss level from Timer5, and onCancel stops everything and
 * records the game time.
 */
using System.Collections.Generic;
using UnityEngine;


public class BuilderManager : MonoBehaviour
{
    public GameObject Boss;
    /// <summary>
    /// Instance of Boss made in Start. Its animator receives the special-attack triggers, and
    /// OnDestroy destroys it.
    /// </summary>
    private GameObject BossRole;
    public GameObject BossFinal;
    public GameObject Bosstip;
    public List<GameObject> BossBuilderList;
    public List<GameObject> BuilderList1;
    public List<GameObject> BuilderList2;
    private List<List<GameObject>> SpecialList;
    public GameObject[] BG;
    private Timer NormalTimer;
    private Timer Timer1;
    private Timer Timer2;
    private Timer Timer3;
    private Timer Timer4;
    private Timer Timer5;
    private Timer SpecialTimer;
    /// <summary>
    /// Quick spawns left in the current burst before a longer pause.
    /// </summary>
    private int NormalBallConter;
    /// <summary>
    /// Builder slot for the next spawn, kept in 0 to 13, so BossBuilderList needs at least 14
    /// entries.
    /// </summary>
    private int BossIndex;
    /// <summary>
    /// Burst size range for Random.Range's int overload, which excludes the upper bound: 3 and 5
    /// give 3 or 4.
    /// </summary>
    private int MinAmount=3;
    private int MaxAmount=5;
    /// <summary>
    /// Remix range of ball indices; the upper bound is excluded.
    /// </summary>
    private int Max;
    private int Min;
    /// <summary>
    /// Pause between bursts, in seconds.
    /// </summary>
    private float MinTime=2.5f;
    private float MaxTime=2.8f;
    private bool ReMixFlag;
    /// <summary>
    /// Ball prefab index passed to the builder for normal spawns.
    /// </summary>
    private int BallIndex;
    /// <summary>
    /// Sub-stage within the current boss level; it is reset to 0 when BossLevel advances.
    /// </summary>
    private int Level;
    /// <summary>
    /// Current stage, 0 to 4. It picks the stage timer in ChooseLevel and indexes Ball.
    /// </summary>
    public int BossLevel;
    public float GameTime;
    /// <summary>
    /// Base ball for each of stages 0 to 3, spawned as the last ball of a burst when not remixing.
    /// NormalTimer does not run in stage 4, so no fifth entry is read.
    /// </summary>
    private int[] Ball = new int[] { 0, 4,9,14 };
    /// <summary>
    /// Position 0 to 3 in the repeating special-attack pattern.
    /// </summary>
    private int windorder;
    /// <summary>
    /// Special attacks made in this stage; the timer stops re-arming at 4.
    /// </summary>
    private int windcounter;
    // Start is called before the first frame update
    void Start()
    {
        MonoSingleton<GameManager>.Instance().GameStatu = GameManager.GameState.GameRunning;
        SpecialList = new List<List<GameObject>>();
        SpecialList.Add(BuilderList1);
        SpecialList.Add(BuilderList2);
        NormalTimer = new Timer(2f);
        Timer1 = new Timer(15f);
        Timer2= new Timer(15f);
        Timer3 = new Timer(15f);
        Timer4 = new Timer(15f);
        Timer5 = new Timer(35f);
        SpecialTimer = new Timer(18f);
        // The int overload excludes 4, so the first burst is always 3.
        NormalBallConter = Random.Range(3, 4);
        NormalTimer.OnEnd += NormalBallGeenerator;
        Timer1.OnEnd += Timer1End;
        Timer2.OnEnd += Timer2End;
        Timer3.OnEnd += Timer3End;
        Timer4.OnEnd += Timer4End;
        Timer5.OnEnd += Timer5End;
        // Assigned rather than added, because stage 3 replaces this handler with Level4Generator.
        SpecialTimer.OnEnd = SpecialGenerator;
        BossRole=Instantiate(Boss);
        // Random start in the four-step pattern.
        windorder = Random.Range(0, 4);
        windcounter = 0;
    }
    /// <summary>
    /// Must run after Start, which creates the timers. It starts the spawner and stage timer for
    /// BossLevel, so a run can begin at any stage. Stage 0 keeps BallIndex at 0, and only stages 1
    /// and 3 start SpecialTimer.
    /// </summary>
    public  void ChooseLevel()
    {
        switch (BossLevel)
        {
            case 0:
                BG[0].SetActive(true);
                Timer1.Start();
                NormalTimer.Start();
                break;
            case 1:
                BallIndex = 4;
                MinAmount = 3;
                MaxAmount = 5;
                BG[1].SetActive(true);
                SpecialTimer.Start();
                Timer2.Start();
                NormalTimer.Start();
                break;
            case 2:
                BallIndex = 9;
                MinAmount = 3;
                MaxAmount = 5;
                BG[2].SetActive(true);
                Timer3.Start();
                NormalTimer.Start();
                break;
            case 3:
                BallIndex = 14;
                MinAmount = 3;
                MaxAmount = 5;
                BG[3].SetActive(true);
                // Stage 3 attacks use Level4Generator, with the first one after 10 seconds.
                SpecialTimer.OnEnd = Level4Generator;
                SpecialTimer.Reset(10f);
                SpecialTimer.Start();
                Timer4.Start();
                NormalTimer.Start();

                break;
            case 4:
                // Stage 4 has no NormalTimer. It shows the final boss and ReeVoo children 3 to 6,
                // then starts Timer5.
                BG[4].SetActive(true);
                BossFinal.SetActive(true);
                GameObject go = GameObject.Find("ReeVoo");
                for (int i = 0; i < 4; i++)
                {
                    go.transform.GetChild(3 + i).gameObject.SetActive(true);
                }
                Timer5.Start();
                break;
           
        }
        // The game timer starts for every stage.
        MonoSingleton<GameManager>.Instance().GameTimer.Start();
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void NormalBallGeenerator()
    {

        // Steps 2 or 3 slots and wraps past 13, so 12 + 3 = 15 becomes 1.
        BossIndex += Random.Range(2, 4);
        if (BossIndex > 13)
        {
            BossIndex -= 14;
        }
        // While count remains, it is decremented and the next spawn comes in 0.8 to 1.2 s. At
        // zero, a new burst count is drawn and the wait is MinTime to MaxTime. For example, a
        // counter of 1 becomes 0 with a short wait; the next call then sets 3 or 4 with a long
        // wait.
        if (NormalBallConter>0)
        {
            NormalBallConter--;
            NormalTimer.Reset(Random.Range(0.8f, 1.2f));
        }
        else
        {
            NormalBallConter = Random.Range(MinAmount,MaxAmount);
            NormalTimer.Reset(Random.Range(MinTime, MaxTime));
        }
        ChooseBallIndex();
        // The spawn that brings the count to 0 uses the stage's base ball, Ball[BossLevel],
        // instead of BallIndex. While remixing, every spawn uses the random BallIndex and
        // CreateBall receives true.
        if (NormalBallConter==0&&!ReMixFlag)
        {
            BossBuilderList[BossIndex].GetComponent<BossModeBuilder>().CreateBall(Ball[BossLevel], ReMixFlag);
        }

        else
        {
            BossBuilderList[BossIndex].GetComponent<BossModeBuilder>().CreateBall(BallIndex, ReMixFlag);
        }
           
       // Re-armed on every call, so spawning continues until NormalTimer is cancelled.
       NormalTimer.Start();
        
    }
    private void ChooseBallIndex()
    {
        // Only remix picks a new index, from Min to Max - 1, so stage 0 gives 1 to 3.
        if (ReMixFlag)
        {
            BallIndex = Random.Range(Min, Max);
        }
    }
    private void SpecialGenerator()
    {
        // Even positions trigger wind0 and odd ones wind; the position wraps from 3 back to 0.
        switch (windorder)
        {
            case 0:
                BossRole.GetComponent<Animator>().SetTrigger("wind0");
                break;
            case 1:
                BossRole.GetComponent<Animator>().SetTrigger("wind");
                break;
            case 2:
                BossRole.GetComponent<Animator>().SetTrigger("wind0");
                break;
            case 3:
                BossRole.GetComponent<Animator>().SetTrigger("wind");
                break;
        }
        windorder++;
        if (windorder>3)
        {
            windorder -= 4;
        }
        windcounter++;
        // The first attack comes after 18 s and the rest every 24 s, four in all.
        if (windcounter < 4)
        {
            SpecialTimer.Reset(24f);
            SpecialTimer.Start();
        }

    }
    private void Level4Generator()
    {
        // Cycles bullet, laser, bullet0 and laser0, starting at windorder.
        switch (windorder)
        {
            case 0:
                BossRole.GetComponent<Animator>().SetTrigger("bullet");
                break;
            case 1:
                BossRole.GetComponent<Animator>().SetTrigger("laser");
                break;
            case 2:
                BossRole.GetComponent<Animator>().SetTrigger("bullet0");
                break;
            case 3:
                BossRole.GetComponent<Animator>().SetTrigger("laser0");
                break;
        }
        windorder++;
        if (windorder > 3)
        {
            windorder -= 4;
        }
        windcounter++;
        if (windcounter < 4)
        {
            SpecialTimer.Reset(24f);
            SpecialTimer.Start();
        }

    }
    /// <summary>
    /// Each end raises Level and sets the next sub-stage. Stage 0 lasts 15 + 4 × 20 = 95 s: balls
    /// 1, 2 and 3, then a remix of 1 to 3 with shorter 2.1 to 2.4 s pauses, then stage 1.
    /// </summary>
    private void Timer1End()
    {
        Level++;
        switch (Level)
        {
            case 1:
                BallIndex = 1;
                // Later sub-stages keep these burst sizes of 1 or 2.
                MinAmount = 1;
                MaxAmount = 3;
                Timer1.Reset(20f);
                Timer1.Start();
                break;
            case 2:
                BallIndex = 2;
                Timer1.Reset(20f);
                Timer1.Start();
                break;
            case 3:
                BallIndex = 3;
                Timer1.Reset(20f);
                Timer1.Start();
                break;
            case 4:
                ReMixFlag = true;
                MinTime = 2.1f;
                MaxTime = 2.4f;
                Max = 4;
                Min = 1;
                Timer1.Reset(20f);
                Timer1.Start();
                break;
            case 5:
              
                // Stage 1 begins with ball 4 and bursts of 3 or 4. MinTime and MaxTime stay at 2.1
                // to 2.4 until Timer2End's first step sets them back to 2.5 to 2.8.
                ReMixFlag = false;
                BallIndex = 4;
                MinAmount = 3;
                MaxAmount = 5;
                Level = 0;
                BossLevel++;
                BG[0].SetActive(false);
                BG[1].SetActive(true);
                Bosstip.SetActive(true);
                // The game timer restarts for each stage.
                MonoSingleton<GameManager>.Instance().GameTimer.Reset(10000f);
                MonoSingleton<GameManager>.Instance().GameTimer.Start();
                // SpecialTimer still has its 18 s length and windcounter is still 0, so stage 1
                // gets its four wind attacks.
                SpecialTimer.Start();
                Timer2.Reset(15f);
                Timer2.Start();
                break;


        }
    }
    /// <summary>
    /// Stage 1 runs 15 + 20 + 20 + 25 + 25 + 20 = 125 s: balls 5 to 8, then a remix of 5 to 8.
    /// </summary>
    private void Timer2End()
    {
        Level++;
        switch (Level)
        {
            case 1:
                BallIndex = 5;
                MinAmount = 1;
                MaxAmount = 3;
                MinTime = 2.5f;
                MaxTime = 2.8f;
                Timer2.Reset(20f);
                Timer2.Start();
                break;
            case 2:
                BallIndex =6;
                Timer2.Reset(20f);
                Timer2.Start();
                break;
            case 3:
                BallIndex = 7;
                Timer2.Reset(25f);
                Timer2.Start();
                break;
            case 4:
                BallIndex = 8;
                Timer2.Reset(25f);
                Timer2.Start();
                break;
            case 5:
                ReMixFlag = true;
                Max = 9;
                Min = 5;
                MinTime = 2.1f;
                MaxTime = 2.4f;
                Timer2.Reset(20f);
                Timer2.Start();
                break;
            case 6:
                // Stage 2 starts without SpecialTimer.
                ReMixFlag = false;
                BallIndex = 9;
                MinAmount = 3;
                MaxAmount = 5;
                Level = 0;
                BossLevel++;
                BG[1].SetActive(false);
                BG[2].SetActive(true);
                Bosstip.SetActive(true);
                MonoSingleton<GameManager>.Instance().GameTimer.Reset(10000f);
                MonoSingleton<GameManager>.Instance().GameTimer.Start();
                Timer3.Reset(15f);
                Timer3.Start();
                break;


        }
    }
    /// <summary>
    /// Stage 2 steps through balls 10 to 13, then a remix of 10 to 13. Sub-stages 2 and 4 also
    /// trigger the boss's bounc animation.
    /// </summary>
    private void Timer3End()
    {
        Level++;
        switch(Level)
        {
            case 1:
                BallIndex = 10;
                MinAmount = 1;
                MaxAmount = 3;
                MinTime = 2.5f;
                MaxTime = 2.8f;
                Timer3.Reset(20f);
                Timer3.Start();
                break;
            case 2:
                BallIndex =11;
                Timer3.Reset(25f);
                BossRole.GetComponent<Animator>().SetTrigger("bounc");
                Timer3.Start();
                break;
            case 3:
                BallIndex = 12;
                Timer3.Reset(25f);
                Timer3.Start();
                break;
            case 4:
                BallIndex = 13;
                Timer3.Reset(25f);
                BossRole.GetComponent<Animator>().SetTrigger("bounc");
                Timer3.Start();
                break;
            case 5:
                ReMixFlag = true;
                Max = 14;
                Min = 10;
                MinTime = 2.1f;
                MaxTime = 2.4f;
                Timer3.Reset(20f);
                Timer3.Start();
                break;
            case 6:
                ReMixFlag = false;
                BallIndex = 14;
                MinAmount = 3;
                MaxAmount = 5;
                Level = 0;
                BossLevel++;
                BG[2].SetActive(false);
                BG[3].SetActive(true);
                Bosstip.SetActive(true);
                MonoSingleton<GameManager>.Instance().GameTimer.Reset(10000f);
                // windorder and windcounter are reset, so stage 3 gets a fresh four-attack cycle.
                windorder = Random.Range(0, 4);
                windcounter = 0;
                MonoSingleton<GameManager>.Instance().GameTimer.Start();
                SpecialTimer.OnEnd = Level4Generator;
                SpecialTimer.Reset(10f);
                SpecialTimer.Start();
                Timer4.Reset(15f);
                Timer4.Start();
                break;

        }
    }
    /// <summary>
    /// Stage 3 steps through balls 15 to 18, then a remix of 15 to 18, then moves to the final
    /// stage.
    /// </summary>
    private void Timer4End()
    {
        Level++;
        switch (Level)
        {
            case 1:
                BallIndex = 15;
                MinAmount = 1;
                MaxAmount = 3;
                MinTime = 2.5f;
                MaxTime = 2.8f;
                Timer4.Reset(20f);
                Timer4.Start();
                break;
            case 2:
                BallIndex = 16;
                Timer4.Reset(25f);
                Timer4.Start();
                break;
            case 3:
                BallIndex = 17;
                Timer4.Reset(25f);
                Timer4.Start();
                break;
            case 4:
                BallIndex = 18;
                Timer4.Reset(25f);
                Timer4.Start();
                break;
            case 5:
                ReMixFlag = true;
                Max = 19;
                Min = 15;
                MinTime = 2.1f;
                MaxTime = 2.4f;
                Timer4.Reset(20f);
                Timer4.Start();
                break;
            case 6:
                // Normal spawns stop for the final stage.
                NormalTimer.Cancel();
                Level = 0;
                BossLevel++;
                BG[3].SetActive(false);
                BG[4].SetActive(true);
                Bosstip.SetActive(true);
                MonoSingleton<GameManager>.Instance().GameTimer.Reset(10000f);
                MonoSingleton<GameManager>.Instance().GameTimer.Start();
                Timer5.Reset(35f);
                Timer5.Start();
                break;
        }
    }
  
    /// <summary>
    /// Public. It calls BigBossLevelUp three times, at 35, 70 and 90 s after stage 4 starts; after
    /// the third call Timer5 is not re-armed.
    /// </summary>
    public void  Timer5End()
    {
        Level++;
        switch (Level)
        {
            case 1:
               
                Singleton<LevelManager>.Instance.BigBossLevelUp();
                Timer5.Reset(35f);
                Timer5.Start();
                break;
            case 2:
                Singleton<LevelManager>.Instance.BigBossLevelUp();
                Timer5.Reset(20f);
                Timer5.Start();
                break;
            case 3:
                Singleton<LevelManager>.Instance.BigBossLevelUp();
                break;
        }
    }
    /// <summary>
    /// Called by BossCircle when the run ends, and from OnDestroy. GameTime takes the game timer's
    /// current time before the reset overwrites it.
    /// </summary>
    public void onCancel()
    {
        NormalTimer.Cancel();
        Timer1.Cancel();
        Timer2.Cancel();
        Timer3.Cancel();
        Timer4.Cancel();
        Timer5.Cancel();
        SpecialTimer.Cancel();
        GameTime = MonoSingleton<GameManager>.Instance().GameTimer.CurTime;
        MonoSingleton<GameManager>.Instance().GameTimer.Reset(10000f);
    }
    public void OnDestroy()
    {
        onCancel();
        NormalTimer = null;
        Timer1 = null;
        Timer2 = null;
        Timer3 = null;
        Timer4 = null;
        Timer5 =null;
        // SpecialTimer is cancelled but kept, and BossRole is destroyed along with this manager.
        SpecialTimer.Cancel();
        Destroy(BossRole);
        System.GC.Collect();
    }
    
}
