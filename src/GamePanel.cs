/*
 * Runs the in-game HUD. On start it shows the selected role and arms a 30 s BossTimer whose end
 * only sets GameManager.BossModle; it also sets the laser count and shield from the saved item
 * flags. Each frame while the game runs it refreshes the score and, in attack mode, re-enables the
 * fire button 0.3 s after a volley; otherwise it enters boss mode once BossModle is set and
 * defence bodies MainBody 8–11 are active. ProgressBar fills toward OnFireReadyClick, which swaps
 * turrets MainBody 0–3 in until OnFireFinsh runs 20 s later. Boss mode is a chain of Invoke calls
 * from OnBossModel through OnDarkBG to OnBossModelCancel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

/// <summary>
/// 游戏运行界面脚本
/// </summary>
public class GamePanel : UIBase
{
    //背景
    public Image BG;
    /// <summary>
    /// Rotated around Center as the bar in BG fills, so it travels along the bar's edge.
    /// </summary>
    public Image Header;
    //combox特效显示
    public Sprite[] Board;
    public GameObject HitPanel;
    public GameObject FireUp;
    public GameObject Combo;
    public GameObject Level;
    public GameObject DarkTip;
    public GameObject BuilderController;
    //攻击Panel显示
    public GameObject Fire_Ready;
    public GameObject Fire;
    //攻击模式下的设备显示
    public GameObject AttackMode;
    //炸弹道具
    public GameObject LaserBt;
    //防护罩道具
    public GameObject MainShield;
    //发射器
    public GameObject[] MainBody;
    //皮肤
    public GameObject[] Skin;
    //人物显示
    public GameObject[] Role;
    //特效显示
    public GameObject[] Item;
    //背景特效
    public GameObject BG_Partical;
    public GameObject BG_Partical_Boss;
    //道具的个数
    int LaserCount;
    //皮肤的index
    int SkinIndex;
    //子弹类型
    public Bullet bullet;
    //自动攻击相关
    private Vector3 Center;
    public GameObject scoreText;
    /// <summary>
    /// Set once the bar is full; blocks further filling until OnFireFinsh clears it.
    /// </summary>
    private bool FireReady = false;
    /// <summary>
    /// Gates OnFireClick. It is cleared after every volley and set again by OnUpdate 0.3 s later
    /// while attack mode lasts.
    /// </summary>
    private bool CanFired = false;
    /// <summary>
    /// Sprite that MainBody[0] has at start; OnFireFinsh puts it back on turrets 0–3.
    /// </summary>
    private Sprite turret;
    //计时器
    private float Timer;
    /// <summary>
    /// Counts down to boss eligibility: 30 s at start and after a boss round, 25 s after an attack
    /// begins; OnDestroy cancels it.
    /// </summary>
    public Timer BossTimer;
    private Animator animator;
    /// <summary>
    /// Combo needed to trigger boss mode below level 6: 40 in primary mode, 35 otherwise.
    /// </summary>
    private int MaxComb;
    public override void Init(params object[] parameters)
    {
        base.Init(parameters);
    }
    public override void OnStart()
    {
        base.OnStart();
        // Captured before any attack so the original turret sprite can be restored.
        turret=MainBody[0].GetComponent<SpriteRenderer>().sprite;
        scoreText=GameObject.Find("Main_Score");
        // Pivot for Header's rotation in ProgressBar; both lookups are by object name.
        Center=GameObject.Find("BG").transform.position;
        //当前选择的人物显示
        Role[GameSettings.Instance.SelectedId].SetActive(true);
        //当前选择的人物动画机获取
        animator = Role[GameSettings.Instance.SelectedId].GetComponentInChildren<Animator>();
        // Unscaled time lets the role animation advance independently of Time.timeScale.
        animator.updateMode = AnimatorUpdateMode.UnscaledTime;
        Timer = 0;
        //Boss模式的设置
        BossTimer = new Timer(30f);
        // The timer's end does not start boss mode itself; OnUpdate checks the flag together with
        // the other conditions.
        BossTimer.OnEnd += OnSetBossModel;
        BossTimer.Start();
        //道具界面显示
        if (GameSettings.Instance.Data.Item0)
            LaserCount = 3;
        else
        {
            // Without Item0 there are no lasers, the button is disabled, and the label reads "x0".
            LaserCount = 0;
            LaserBt.GetComponent<Button>().interactable = false;
        }
        LaserBt.GetComponentInChildren<Text>().text = "x" + LaserCount.ToString();
        if (GameSettings.Instance.Data.Item1)
        {
            // With Item1 the shield stays on for the whole run, because OnFireFinsh only hides it
            // when Item1 is false.
            MainShield.SetActive(true);
        }
        //进入正式模式阻止玩家开始攻击
        if (GameSettings.Instance.PrimaryFlag)
        {
            MaxComb = 40;
            // Invoke calls the method by its string name, so renaming Warmup or Starttip silently
            // stops the intro text.
            Invoke("Warmup", 2f);
        }
        else
        {
            MaxComb = 35;
            Invoke("Starttip", 2f);
        }
    }
    //进入正式模式的提示
    private void Warmup()
    {
        Level.GetComponent<Text>().text = "Warm up";
        Level.GetComponent<Animation>().Play();
    }
    private void Starttip()
    {
        Level.GetComponent<Text>().text ="ReeVoo!";
        Level.GetComponent<Animation>().Play();
    }
    public override void OnUpdate()
    {
        base.OnUpdate();
        // All per-frame HUD work is skipped unless the game is running.
        if(MonoSingleton<GameManager>.Instance().GameStatu== GameManager.GameState.GameRunning)
        {
            scoreText.GetComponent<Text>().text = string.Empty + MonoSingleton<GameManager>.Instance().Score;
            //进入攻击模式或Boss模式
            if (MonoSingleton<GameManager>.Instance().AttackModle)
            {
                // Timer only accumulates while firing is locked. At 60 fps, the fire button
                // re-enables about 18 frames after a shot.
                if (!CanFired)
                {
                    Timer += Time.deltaTime;
                    if (Timer >= 0.3f)
                    {
                        CanFired = true;
                        Fire.GetComponent<Button>().interactable = true;
                        Timer = 0;
                    }
                }
            }
            else
            {
                // Below level 6 a combo of at least MaxComb is also required; from level 6 on,
                // only the defence bodies and the flag matter.
                if (Singleton<LevelManager>.Instance.Level < 6)
                {
                    if (MonoSingleton<GameManager>.Instance().Combo >= MaxComb &&
                        MainBody[8].GetComponentInChildren<DefController>().isActive &&
                        MainBody[9].GetComponentInChildren<DefController>().isActive &&
                        MainBody[10].GetComponentInChildren<DefController>().isActive &&
                        MainBody[11].GetComponentInChildren<DefController>().isActive &&
                        MonoSingleton<GameManager>.Instance().BossModle)
                    {
                        // Clearing the flag first makes the trigger one-shot until BossTimer ends
                        // again and sets it.
                        MonoSingleton<GameManager>.Instance().BossModle = false;
                        OnBossModel();
                    }
                }
                else
                {
                    if (MainBody[8].GetComponentInChildren<DefController>().isActive &&
                       MainBody[9].GetComponentInChildren<DefController>().isActive &&
                       MainBody[10].GetComponentInChildren<DefController>().isActive &&
                       MainBody[11].GetComponentInChildren<DefController>().isActive &&                      
                       MonoSingleton<GameManager>.Instance().BossModle)
                    {
                        MonoSingleton<GameManager>.Instance().BossModle = false;
                        OnBossModel();
                    }
                }
            }
        }
    }
    #region Anim
    public override void Appear()
    {
        base.Appear();
    }
    public override void DisAppear()
    {
        base.DisAppear();
               
    }
    public override void OnAppear()
    {
        base.OnAppear();
    }
    public override void OnDisAppear()
    {
        base.OnDisAppear();

    }
    #endregion
    public void OnPauseClick()
    {
       // Pausing is only possible while running. It plays sound 29, shows PausePanel, and then
       // tells GameManager to pause.
       if(MonoSingleton<GameManager>.Instance().GameStatu==GameManager.GameState.GameRunning)
        {
            MonoSingleton<AudioManager>.Instance().PlaySound(29);
            var panle = Singleton<UIManager>.Instance.GetUI<PausePanel>();
            panle.Appear();
            MonoSingleton<GameManager>.Instance().OnGamePause();
        }
       

    }
    //填充Fire_Ready条
    public void ProgressBar()
    {
        // Each call adds 0.04 to the fill and turns Header 14.2°. Starting at 0.04, as OnFireFinsh
        // leaves it, about 23 calls bring the fill to 0.94 or more. The next call adds the final
        // 32.8°, for roughly a full 360° turn, and shows Fire_Ready.
        if (!FireReady)
        {
            if (BG.fillAmount < 0.94)
            {
                BG.fillAmount += 0.04f;
                Header.transform.RotateAround(Center, Vector3.back, 14.2f);
            }
            else
            {
                Header.transform.RotateAround(Center, Vector3.back, 32.8f);
                // Hides the whole bar group; OnFireFinsh shows it again.
                BG.transform.parent.gameObject.SetActive(false);

                Fire_Ready.SetActive(true);
                FireReady = true;
            }
        }

    }
    #region 道具
    //LaserBt点击事件
    public void OnLaserBtClick()
    {
        // Uses one laser, shows both Item effects, and disables the button. While lasers remain,
        // the button's animator gets the "cd" trigger; with none left, the button stays disabled
        // here.
        LaserCount--;
        LaserBt.GetComponentInChildren<Text>().text = "x" + LaserCount.ToString();
        Item[0].SetActive(true);
        Item[1].SetActive(true);
        LaserBt.GetComponent<Button>().interactable = false;
         if(LaserCount!=0)
        LaserBt.GetComponentInChildren<Animator>().SetTrigger("cd");
    }
    #endregion
    #region Attack_Section
    //FireReady点击事件
    public void OnFireReadyClick()
    {
        // Both setup loops below share this counter.
        int i = 0;
        // Starts attack mode only while running. It loops music 4, sets the role to its angry idle
        // pose, pauses GameManager's timer, and clears BossModle so boss mode cannot trigger
        // during the attack.
        if (MonoSingleton<GameManager>.Instance().GameStatu == GameManager.GameState.GameRunning)
        {
            MonoSingleton<AudioManager>.Instance().PlayMusic(4,true);
            Fire_Ready.SetActive(false);
            Fire.SetActive(true);
            animator.SetBool("right", false);
            animator.SetBool("left", false);
            animator.SetBool("idle", true);
            animator.SetTrigger("angry");
            MonoSingleton<GameManager>.Instance().AttackModle = true;
            MonoSingleton<GameManager>.Instance().timer.Pause();
            MonoSingleton<GameManager>.Instance().BossModle = false;
            // Gives the next boss eligibility 25 s; OnFireFinsh starts BossTimer again.
            BossTimer.Reset(25);
            //隐藏自动攻击设置
            for (i = 4; i < 12; i++)
            {
                if (i < 8)
                {
                    MainBody[i].GetComponent<TriangleController>().CancelInvoke("SetActive");
                    MainBody[i].GetComponent<TriangleController>().Resume();
                }
                MainBody[i].SetActive(false);
            }
            //显示攻击设置
            i = 0;
            // Shows the four attack turrets and plays their "start" animation.
            for (; i < 4; i++)
            {
                MainBody[i].SetActive(true);
                MainBody[i].GetComponent<Animator>().SetTrigger("start");
            }
            //守护罩
            MainShield.SetActive(true);
            //Fire特效
            GameObject fire= Instantiate(FireUp);
            fire.transform.SetParent(this.transform);
            fire.transform.localPosition = new Vector3(268, 215, 0);
            fire.transform.SetAsFirstSibling();
            Destroy(fire, 2);
            // The first volley is available immediately, without the 0.3 s wait.
            CanFired = true;
            Fire.GetComponent<Button>().interactable = true;
            // SendMessage needs a method named OnAttack on BuilderController's components.
            BuilderController.SendMessage("OnAttack");
            // Attack mode lasts 20 s of scaled time, since Invoke follows Time.timeScale.
            Invoke("OnFireFinsh",20);

            GameObject.Find("Main Camera").GetComponent<Animator>().SetTrigger("size");
        }

    }
    //开炮点击事件
    public void OnFireClick()
    {
        // Fires all four turrets at once. Each spawned bullet is added to GameManager.BulletList
        // so OnFireFinsh can recycle it.
        if (CanFired)
        {
            for (int i = 0; i < 4; i++)
            {
                MainBody[i].GetComponent<Animator>().SetTrigger("fire");
                Bullet bulletObj = bullet.Spawn(MainBody[i].transform.position);
                MonoSingleton<GameManager>.Instance().BulletList.Add(bulletObj);
            }
            CanFired = false;
            Fire.GetComponent<Button>().interactable = false;
        }
    }
    //结束攻击设置
    public void OnFireFinsh()
    {
        // Leaves attack mode. It loops music 1, resumes GameManager's timer, restarts BossTimer,
        // and tells BuilderController to defend.
        MonoSingleton<AudioManager>.Instance().PlayMusic(1,true);
        MonoSingleton<GameManager>.Instance().AttackModle = false;
        MonoSingleton<GameManager>.Instance().timer.Continue();
        BossTimer.Start();
        BuilderController.SendMessage("OnDefence");
        //销毁子弹
        for (int i= MonoSingleton<GameManager>.Instance().BulletList.Count-1; i >=0; i--)
        {
            MonoSingleton<GameManager>.Instance().BulletList[i].Recycle();
        }
        MonoSingleton<GameManager>.Instance().BulletList.Clear();        
        //重置攻击设置
        for (int i = 4; i < 12; i++)
        {           
               MainBody[i].SetActive(true);            
        }
        for (int i = 0; i < 4; i++)
        {
            MainBody[i].GetComponent<SpriteRenderer>().sprite = turret;           
            MainBody[i].SetActive(false);
        }
        //关闭守护罩
        if (!GameSettings.Instance.Data.Item1)
        {
          MainShield.SetActive(false);
        }

        Fire.SetActive(false);
        BG.transform.parent.gameObject.SetActive(true);
        // Restarts the attack cycle with the bar at 0.04, which is the start point of the
        // ProgressBar count.
        BG.fillAmount = 0.04f;
        FireReady = false;
    }
    #endregion
    #region Boss
    /// <summary>
    /// Starts a boss round. It raises the boss level, gives BossTimer 30 s, hides attack mode and
    /// every part of the laser button, plays the dark tip, and pauses the ball via
    /// BuilderController. After 7 s, OnDarkBG switches the visuals.
    /// </summary>
    public void OnBossModel()
    {
        Singleton<LevelManager>.Instance.BossLevelUp();
        BossTimer.Reset(30);
        AttackMode.SetActive(false);
        LaserBt.GetComponent<Image>().enabled=false;
        LaserBt.GetComponent<Button>().interactable = false;
        LaserBt.transform.GetChild(0).GetComponent<Image>().enabled = false ;
        LaserBt.GetComponentInChildren<Text>().enabled = false;
        DarkTip.GetComponent<Animation>().Play();
        BuilderController.SendMessage("OnPouseBall");
        Invoke("OnDarkBG", 7);
    }
    private void OnDarkBG()
    {
        // If the game stopped running during the 7 s, nothing here runs, and neither OnStopEye nor
        // OnBossModelCancel is scheduled.
        if (MonoSingleton<GameManager>.Instance().GameStatu == GameManager.GameState.GameRunning)
        {
            BG_Partical.SetActive(false);
            BG_Partical_Boss.SetActive(true);
            MonoSingleton<AudioManager>.Instance().PlayMusic((int)Music.bossBgm,true);
            // Skin 5 is the boss skin; LevelUp only cycles 0–4, so it is shown only here.
            Skin[SkinIndex].SetActive(false);
            Skin[5].SetActive(true);
             BuilderController.SendMessage("OnBossModel");
            GameObject.Find("Main Camera").GetComponent<Animator>().SetTrigger("size");
            // Times count from OnDarkBG, so the eye stops at 24 s and the round ends at 27 s after
            // OnBossModel.
            Invoke("OnStopEye",17);
            Invoke("OnBossModelCancel", 20);
        }
    }
    public void OnStopEye()
    {
        BuilderController.SendMessage("StopEye");
    }
    public void OnBossModelCancel()
    {
        // Undoes OnBossModel only while running. The laser button becomes clickable again only if
        // lasers remain.
        if (MonoSingleton<GameManager>.Instance().GameStatu == GameManager.GameState.GameRunning)
        {
            MonoSingleton<AudioManager>.Instance().PlayMusic(1,true);
            MonoSingleton<GameManager>.Instance().timer.Continue();
            BG_Partical_Boss.SetActive(false);
            BG_Partical.SetActive(true);
            AttackMode.SetActive(true);
            LaserBt.GetComponent<Image>().enabled = true;
            LaserBt.GetComponent<Button>().interactable = LaserCount > 0;
            LaserBt.transform.GetChild(0).GetComponent<Image>().enabled = true;
            LaserBt.GetComponentInChildren<Text>().enabled = true;
            Skin[5].SetActive(false);
            Skin[SkinIndex].SetActive(true);
            BuilderController.SendMessage("OnBossModelCancel");
            BossTimer.Start();
        }
    }
    /// <summary>
    /// BossTimer's end handler; it only marks boss mode as eligible.
    /// </summary>
    private void OnSetBossModel()
    {
        MonoSingleton<GameManager>.Instance().BossModle = true;
    }
    #endregion
    #region Combox
    //comb Combox显示
    public void ComboX()
    {
        //combo
        var ComboX = Instantiate(Combo);
        ComboX.transform.SetParent(this.transform.parent);
        ComboX.transform.localPosition = new Vector3(305, 105, 0);
        ComboX.transform.SetAsFirstSibling();
        // A combo that is a multiple of 5 picks a random board sprite by combo/5, because
        // Random.Range's int upper bound is exclusive. 5 uses Board 1–2, 10 uses Board 3–4 and
        // doubles, 15 uses Board 5–6, and 20, 25 and up use Board 5–6 and double. A combo of 0
        // also lands in default.
        if (MonoSingleton<GameManager>.Instance().Combo % 5 == 0)
        {
            switch (MonoSingleton<GameManager>.Instance().Combo / 5)
            {
                case 1:
                    ComboX.GetComponentInChildren<Text>().text = string.Empty;
                    ComboX.GetComponent<Image>().sprite = Board[Random.Range(1, 3)];
                    ComboX.GetComponent<Image>().SetNativeSize();
                    break;
                case 2:
                    ComboX.GetComponentInChildren<Text>().text = string.Empty;
                    ComboX.GetComponent<Image>().sprite = Board[Random.Range(3, 5)];
                    ComboX.GetComponent<Image>().SetNativeSize();
                    OnDoubleSocre();
                    break;
                case 3:
                    ComboX.GetComponentInChildren<Text>().text = string.Empty;
                    ComboX.GetComponent<Image>().sprite = Board[Random.Range(5, 7)];
                    ComboX.GetComponent<Image>().SetNativeSize();
                    break;
                default:
                    ComboX.GetComponentInChildren<Text>().text = string.Empty;
                    ComboX.GetComponent<Image>().sprite = Board[Random.Range(5, 7)];
                    ComboX.GetComponent<Image>().SetNativeSize();
                    OnDoubleSocre();
                    break;
            }
        }
        else
        {
            // For other combos, Board[0] is used and the combo number is appended to whatever text
            // the Combo prefab carries.
            ComboX.GetComponent<Image>().sprite = Board[0];
            ComboX.GetComponent<Image>().SetNativeSize();
            ComboX.GetComponentInChildren<Text>().text += MonoSingleton<GameManager>.Instance().Combo;
        }
        Destroy(ComboX, 1);
    }
    /// <summary>
    /// If DoublePanel is already showing, its bar is refilled and its timers are zeroed so the
    /// bonus runs again in full; otherwise it appears.
    /// </summary>
    private void OnDoubleSocre()
    {
        DoublePanel dubPanle = Singleton<UIManager>.Instance.GetUI<DoublePanel>();
        //判断当前的面板是否已经显示
        if (dubPanle.isActiveAndEnabled)
        {
            dubPanle.Bar.fillAmount = 1;
            dubPanle.time = 0;
            dubPanle.Bartime = 0;
            dubPanle.tip.GetComponent<Animation>().Play();
            dubPanle.GetComponentInChildren<Animator>().SetTrigger("reset");


        }
        else
        {
            dubPanle.Appear();
        }
        // The multiplier doubles only below 8, so 1 becomes 2, 2 becomes 4, and 4 becomes 8, after
        // which it stays at 8. The tint is chosen from the value before doubling, and the label
        // shows the new one, e.g. "2 x".
        if (MonoSingleton<GameManager>.Instance().Multiple < 8)
        {
            if (MonoSingleton<GameManager>.Instance().Multiple == 1)
            {
                dubPanle.GetComponent<Image>().color = new Color(190f / 255, 32f / 255, 220f / 255, 150f / 255);
            }
            else if (MonoSingleton<GameManager>.Instance().Multiple == 2)
            {
                dubPanle.GetComponent<Image>().color = new Color(224f / 255, 28f / 255, 228f / 255, 180f / 255);
            }
            else
            {
                dubPanle.GetComponent<Image>().color = new Color(234f / 255, 0f, 170f / 255, 190f / 255);
            }
            MonoSingleton<GameManager>.Instance().Multiple *= 2;
            dubPanle.GetComponentInChildren<Text>().text = MonoSingleton<GameManager>.Instance().Multiple+" x";
        }
        
        
        
    }
    #endregion
    //跳转到皮肤下一个等级
    public void LevelUp()
    {
        // Skins cycle 0 through 4, after which 4 wraps back to 0.
        Skin[SkinIndex].SetActive(false);
        if (SkinIndex < 4)
        {
            SkinIndex++;
        }
        else
        {
            SkinIndex = 0;
        }
        Skin[SkinIndex].SetActive(true);
        // Levels 2 to 10 announce themselves and raise audio pitch by 0.03 each, so reaching level
        // 10 adds 0.27 in total.
        if (Singleton<LevelManager>.Instance.Level > 1&& Singleton<LevelManager>.Instance.Level < 11)
        {
            Level.GetComponent<Text>().text = "LEVEL " + Singleton<LevelManager>.Instance.Level;
            Level.GetComponent<Animation>().Play();
            MonoSingleton<AudioManager>.Instance().PlaySound(25);
            MonoSingleton<AudioManager>.Instance().Pitch += 0.03f;
             MonoSingleton<AudioManager>.Instance().ChangePitch();
        }
        if (Singleton<LevelManager>.Instance.Level == 0&& GameSettings.Instance.PrimaryFlag)
        {
            Level.GetComponent<Text>().text = "Are you Ready? ";
            Level.GetComponent<Animation>().Play();
        }
        if (Singleton<LevelManager>.Instance.Level == 1 && GameSettings.Instance.PrimaryFlag)
        {
            BuilderController.SendMessage("OnBallTimeStart");
            Level.GetComponent<Text>().text = "ReeVoo! ";
            Level.GetComponent<Animation>().Play();
        }
        //自动攻击射击延迟
        if (Singleton<LevelManager>.Instance.Level == 3)
        {
            for(int i = 4; i < 8; i++)
            {
                MainBody[i].GetComponent<TriangleController>()._animator.speed = 1.17f;
                MainBody[i].GetComponent<TriangleController>().Speed = 3.6f;
            }

        }
    }

    /// <summary>
    /// Resets the shared audio pitch raised in LevelUp and stops BossTimer when the panel goes
    /// away.
    /// </summary>
    public void OnDestroy()
    {
        MonoSingleton<AudioManager>.Instance().Pitch = 1f;
        BossTimer.Cancel();
    }
   
}
