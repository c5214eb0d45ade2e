/*
 * Handles the player circle's trigger contacts. Coloured balls add progress and count toward
 * ColorBall. Black and time-stopped balls use up the shield item if one is held and otherwise end
 * the game, except in attack mode, guide mode or when the game is not running.
 */
using UnityEngine;

public class CircleController : MonoBehaviour {

    public GamePanel Gp;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // A coloured ball is always bombed and recycled, but it only advances the progress bar
        // while the game is running.
        if (collision.tag == "ball")
        {
            if (MonoSingleton<GameManager>.Instance().GameStatu
                == GameManager.GameState.GameRunning)
            {
                Gp.ProgressBar();//进度条加一
            }


            collision.GetComponent<Ball>().Bomb(0.5f);
            MonoSingleton<GameManager>.Instance().ColorBall += 1;
            collision.gameObject.Recycle();
        }
        
        // Balls paused by a time stop are as deadly as black ones.
        if (collision.tag == "blackball" || collision.tag == "timestop")
        {
            collision.gameObject.Recycle();
            collision.GetComponent<Ball>().Bomb(0.5f);
            if(!MonoSingleton<GameManager>.Instance().AttackModle 
                && MonoSingleton<GameManager>.Instance().GameStatu
                == GameManager.GameState.GameRunning) //AttackModle轰炸状态下球不会刺中玩家
            {
                // Item1 works as a single-use shield: the first hit consumes it and hides
                // MainShield instead of ending the game.
                if (GameSettings.Instance.Data.Item1)
                {
                    GameSettings.Instance.Data.Item1 = false;
                    Gp.MainShield.SetActive(false);
                }
                else
                {
                    // Runs the death animations and returns the emoji to idle before its end
                    // trigger.
                    GameObject.Find("StarPanel").GetComponentInChildren<Animator>().SetTrigger("active");
                    GetComponent<Animator>().SetTrigger("die");
                    GameObject.Find("emoji").GetComponent<Animator>().SetBool("idle", true);
                    GameObject.Find("emoji").GetComponent<Animator>().SetBool("left", false);
                    GameObject.Find("emoji").GetComponent<Animator>().SetBool("right", false);
                    GameObject.Find("emoji").GetComponent<Animator>().SetTrigger("end");
                    // Resets the pitch to 1 before the music stops, then plays sound 24.
                    MonoSingleton<AudioManager>.Instance().Pitch = 1f;
                    MonoSingleton<AudioManager>.Instance().ChangePitch();
                    MonoSingleton<AudioManager>.Instance().StopMusic();
                    MonoSingleton<AudioManager>.Instance().PlaySound(24, null);

                    ClockPanel UI = Singleton<UIManager>.Instance.GetUI<ClockPanel>();
                    FreezePanel freezePanel = Singleton<UIManager>.Instance.GetUI<FreezePanel>();
                    // Any open clock or freeze panel is closed so it does not stay over the
                    // game-over screen.
                    if (UI != null && UI.IsAppear) { UI.DisAppear(); }
                    if (freezePanel != null && freezePanel.IsAppear) { freezePanel.DisAppear(); }

                    // Adds this game's whole seconds to the total classic play time.
                    GameSettings.Instance.Data.ClassicGameTime += (int)Time.timeSinceLevelLoad;
                    MonoSingleton<GameManager>.Instance().OnGameOver();
                }
            }
            // In guide mode a hit only plays the death animations and does not end the game.
            if (MonoSingleton<GameManager>.Instance().GameStatu 
                == GameManager.GameState.GameGuide)
            {
                GetComponent<Animator>().SetTrigger("die");
                GameObject.Find("emoji").GetComponent<Animator>().SetTrigger("end");
            }
        }
    }

}
