/*
 * Runs the tutorial before the main game. Awake loads five dialogue lines and five button labels
 * from LanguageMgr. Start switches GameManager to GameGuide, builds three spawn timers and begins
 * typing the first line after 1.5 s. The shared index picks the line, what ShowText starts once
 * typing ends, which builder each timer callback uses and the label SetButton shows. Each click
 * advances index and recycles earlier balls; the click after the fifth step clears the UI, loads
 * Main and starts the game.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class GuidePanel : MonoBehaviour {

    /// <summary>
    /// Keys 0 to 4 are dialogue lines and 5 to 9 are button labels; Awake splits them into Chat and
    /// ButtonText.
    /// </summary>
    private string[] key = { "Chat01", "Chat02", "Chat03", "Chat04", "Chat05",
        "Chat06", "Chat07", "Chat08", "Chat09", "Chat10"};
    private string[] Chat = new string[5];
    private string[] ButtonText = new string[5];
    public GameObject Circle;//画面中央的图案
    public GameObject emoji;//emoji
    public GameObject ReeVoo;
    public GameObject ChatText;//显示文本的对话框
    public GameObject Bt;//按钮
    public GameObject Talk;//小孩图案
    public GameObject[] BuilderList;//建造表
    private Text text;//对话框上的文本
    private Timer BlackBallTimer;//黑弹时间
    private Timer RedBallTimer;//红弹时间
    private Timer YellowBallTimer;
    
    void Awake()
    {
        for (int i = 0; i < key.Length; i++)
        {
            if(i < 5)
            {
                Chat[i] = MonoSingleton<LanguageMgr>.Instance().GetText(key[i]);
                // '@' in the localized text stands for a line break.
                Chat[i] = ReplaceChar(Chat[i], '@', '\n');
            }
            else
            {
                ButtonText[i - 5] = MonoSingleton<LanguageMgr>.Instance().GetText(key[i]);
            }
        }
    }
    void Start()
    {
        MonoSingleton<TimeCenter>.Instance();
        MonoSingleton<GameManager>.Instance();
        // GameGuide makes BlackBall use its fixed guide speed and skip scoring on def and Laser
        // hits. It also keeps Ball.OnDisable from touching BallList.
        MonoSingleton<GameManager>.Instance().GameStatu = GameManager.GameState.GameGuide;
        BlackBallTimer = new Timer(1.0f);
        RedBallTimer = new Timer(2.0f);
        YellowBallTimer = new Timer(2.0f);
        BlackBallTimer.OnEnd += BlackBall;
        RedBallTimer.OnEnd += RedBall;
        YellowBallTimer.OnEnd += YellowBall;
        text = ChatText.GetComponentInChildren<Text>();
        // Invoke finds the method by name, so this string must match the method name.
        Invoke("onGuideStart", 1.5f);
    }
    /// <summary>
    /// 将文本中的替代符替换回来
    /// </summary>
    /// <param name="str"></param>
    /// <param name="chr1"></param>
    /// <param name="chr2"></param>
    /// <returns></returns>
    static string ReplaceChar(string str, char chr1, char chr2)
    {
        // Builds a new string one character at a time, swapping every chr1 for chr2, so "A@B"
        // becomes A, a line break, then B. An empty input returns an empty string.
        string strTemp = string.Empty;
        for (int i = 0; i < str.Length; i++)
        {
            if (str[i] != chr1)
            {
                strTemp += str[i];
            }
            else
            {
                strTemp += chr2;
            }
        }
        return strTemp;
    }
    private int index;
    string line;
    /// <summary>
    /// Holds the part of line typed so far; it is reset after each line so the next line starts
    /// empty.
    /// </summary>
    string typed;

    /// <summary>
    /// 开始教程
    /// </summary>
    void onGuideStart()
    {
        line = Chat[index];
        Talk.GetComponent<Animator>().SetTrigger("talk");
        PlayText();
    }
    /// <summary>
    /// 执行一次
    /// </summary>
    void PlayText()
    {
        StartCoroutine(ShowText(line.Length));
    }
    private IEnumerator ShowText(int strLength)
    {
        for (int i = 0; i < strLength; i++)
        {
            // Each character waits 0.02 s, so a 50-character line takes about one second to type
            // out.
            yield return new WaitForSeconds(0.02f);
            typed = typed + line[i];
            text.text = typed;
        }
        // Stops every coroutine on this component, including this one, once the whole line is
        // shown.
        StopAllCoroutines();
        typed = string.Empty;
        // Each step's spawns and objects start only after its text has finished typing; the button
        // then appears after a 1.5 to 5 s delay.
        switch (index)
        {
            case 0:
                Circle.SetActive(true);
                emoji.SetActive(true);
                ReeVoo.SetActive(true);
                Invoke("SetButton", 1.5f);
                break;
            case 1:
                BlackBallTimer.Start();
                Invoke("SetButton", 3f);
                break;
            case 2:
                ReeVoo.GetComponent<Animation>().Play();
                Circle.GetComponent<Animator>().SetTrigger("rotation");
                RedBallTimer.Start();
                YellowBallTimer.Start();
                BlackBallTimer.Start();
                Invoke("SetButton", 5f);
                break;
            case 3:
                RedBallTimer.Start();
                Invoke("SetButton", 5f);
                break;
            case 4:
                BlackBallTimer.Start();
                Invoke("SetButton", 5f);
                break;
        }
    }

    private void BlackBall()
    {
        // Step 4 spawns the black ball from the second builder; other steps use the first.
        if(index == 4)
        {
            BuilderList[1].GetComponent<Builder>().CreateBall(2);
        }
        else
        {
            BuilderList[0].GetComponent<Builder>().CreateBall(2);
        }
        // Reset then Start makes the timer repeat: the first ball comes after the time set
        // beforehand, and later ones every 4.5 s.
        BlackBallTimer.Reset(4.5f);//设置出球的时间
        BlackBallTimer.Start();
    }
    private void RedBall()
    {
        // In step 3 red and yellow hand off to each other: each resets itself to 2.5 s but starts
        // the other timer, so the two colours alternate from the second builder.
        if (index == 3)
        {
            BuilderList[1].GetComponent<Builder>().CreateBall(0);
            RedBallTimer.Reset(2.5f);//设置出球的时间
            YellowBallTimer.Start();
        }
        else
        {
            // Outside step 3 each colour restarts its own timer every 4 s, and red uses the third
            // builder.
            BuilderList[2].GetComponent<Builder>().CreateBall(0);
            RedBallTimer.Reset(4f);//设置出球的时间
            RedBallTimer.Start();
        }
    }
    private void YellowBall()
    {
        if (index == 3)
        {
            BuilderList[1].GetComponent<Builder>().CreateBall(1);
            YellowBallTimer.Reset(2.5f);//设置出球的时间
            RedBallTimer.Start();
        }
        else
        {
            BuilderList[1].GetComponent<Builder>().CreateBall(1);
            YellowBallTimer.Reset(4f);//设置出球的时间
            YellowBallTimer.Start();
        }
    }

    private void SetButton()
    {
        // This reads ButtonText before onButtonClick increments index, so the label belongs to the
        // step just shown.
        Bt.GetComponentInChildren<Text>().text = ButtonText[index];
        Bt.SetActive(true);
    }
    public void onButtonClick()
    {
        // Incremented first, so the switch below and the Chat lookup refer to the next step.
        index++;
        MonoSingleton<AudioManager>.Instance().PlaySound(11);
        if (index < 5)
        {
            Bt.SetActive(false);
            text.text = string.Empty;
            line = Chat[index];
            switch (index)
            {
                case 2:
                    BlackBallTimer.Reset(3f);//出球的时间为3、4.5
                    //删除之前的球
                    for (int i = MonoSingleton<GameManager>.Instance().BallList.Count - 1; i >= 0; i--)
                    {
                        // Null slots are skipped, and the list is cleared afterwards because
                        // Ball.OnDisable removes entries only during GameRunning, not during the
                        // guide.
                        if (MonoSingleton<GameManager>.Instance().BallList[i] != null)
                        {
                            MonoSingleton<GameManager>.Instance().BallList[i].Recycle();
                        }
                    }
                    // Turns on the sprites of children 4 to 7 under ReeVoo's first child, which
                    // relies on the hierarchy's child order.
                    ReeVoo.transform.GetChild(0).GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    ReeVoo.transform.GetChild(0).GetChild(5).GetComponent<SpriteRenderer>().enabled = true;
                    ReeVoo.transform.GetChild(0).GetChild(6).GetComponent<SpriteRenderer>().enabled = true;
                    ReeVoo.transform.GetChild(0).GetChild(7).GetComponent<SpriteRenderer>().enabled = true;
                    MonoSingleton<GameManager>.Instance().BallList.Clear();
                    break;
                case 3:
                    BlackBallTimer.Reset(0.5f);
                    RedBallTimer.Reset(0.5f);
                    YellowBallTimer.Reset(2.5f);
                    //删除之前的球
                    for (int i = MonoSingleton<GameManager>.Instance().BallList.Count - 1; i >= 0; i--)
                    {
                        if (MonoSingleton<GameManager>.Instance().BallList[i] != null)
                        {
                            MonoSingleton<GameManager>.Instance().BallList[i].Recycle();
                        }
                    }
                    MonoSingleton<GameManager>.Instance().BallList.Clear();
                    break;
                case 4:
                    RedBallTimer.Reset(0.5f);//设置出球的时间
                    YellowBallTimer.Reset(0.5f);
                    //删除之前的球
                    for (int i = MonoSingleton<GameManager>.Instance().BallList.Count - 1; i >= 0; i--)
                    {
                        if (MonoSingleton<GameManager>.Instance().BallList[i] != null)
                        {
                            MonoSingleton<GameManager>.Instance().BallList[i].Recycle();
                        }
                    }
                    MonoSingleton<GameManager>.Instance().BallList.Clear();
                    break;
            }
            Talk.GetComponent<Animator>().SetTrigger("talk");
            PlayText();
        }
        else//第五次关掉面板开始游戏
        {
            // SceneManager.LoadScene finishes loading in a later frame, so OnGameStart runs while
            // this scene is still present.
            Singleton<UIManager>.Instance.Clear();
            SceneManager.LoadScene("Main");
            MonoSingleton<GameManager>.Instance().OnGameStart();//开始游戏
        }
    }

    void OnDestroy()
    {
        // Cancels the timers before dropping the references, then recycles any balls still in
        // BallList and empties the list, as between steps.
        BlackBallTimer.Cancel();
        RedBallTimer.Cancel();
        YellowBallTimer.Cancel();
        BlackBallTimer = null;
        RedBallTimer = null;
        YellowBallTimer = null;
        for (int i = MonoSingleton<GameManager>.Instance().BallList.Count - 1; i >= 0; i--)
        {
            if (MonoSingleton<GameManager>.Instance().BallList[i] != null)
            {
                MonoSingleton<GameManager>.Instance().BallList[i].Recycle();
            }
        }
        MonoSingleton<GameManager>.Instance().BallList.Clear();
    }
}
