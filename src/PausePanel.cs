/*
 * Pause menu; its animator runs on unscaled time. Continue hides the panel and resumes the game.
 * Return clears both purchased items, resumes and then idles the GameManager, clears UI, loads
 * StartScene, and saves. Restart resumes, clears UI, loads Main, and then restarts the
 * GameManager.
 */
using UnityEngine;
using System.IO;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
/// <summary>
/// 游戏暂停界面UI
/// </summary>
public class PausePanel : UIBase
{
    #region init
    public string SavedSettingsPath
    {
        get
        {
            return Path.Combine(Application.persistentDataPath, "Game-settings.json");
        }
    }
    public override void Init(params object[] parameters)
    {
        base.Init(parameters);
    }
    public override void OnStart()
    {
        base.OnStart();
       GetComponent<Animator>().updateMode = AnimatorUpdateMode.UnscaledTime;

    }

    #endregion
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
    #region Button_Click
    //继续游戏
     public void OnStartClick()
    {
        MonoSingleton<AudioManager>.Instance().PlaySound((int)Audio.btn);
        var panle = Singleton<UIManager>.Instance.GetUI<PausePanel>();
        panle.DisAppear();
        MonoSingleton<GameManager>.Instance().OnGameResume();      
    }
    //返回首页
    public void OnRetrunClick()
    {
        // Leaving to the start screen forfeits both purchased items. The save below writes this to
        // disk.
        GameSettings.Instance.Data.Item0 = false;
        GameSettings.Instance.Data.Item1 = false;
        MonoSingleton<AudioManager>.Instance().PlaySound((int)Audio.btn);
        MonoSingleton<GameManager>.Instance().OnGameResume();
        MonoSingleton<GameManager>.Instance().OnGameIdle();
        Singleton<UIManager>.Instance.Clear();
        SceneManager.LoadScene("StartScene");
        // Saving after the LoadScene call still happens this frame, because the scene loads later.
        GameSettings.Instance.SaveToJSON(SavedSettingsPath);
    }
    //重置游戏
    public void onReStartClick()
    {
        MonoSingleton<AudioManager>.Instance().PlaySound((int)Audio.btn);
        MonoSingleton<GameManager>.Instance().OnGameResume();
        Singleton<UIManager>.Instance. Clear();
        SceneManager.LoadScene("Main");
        MonoSingleton<GameManager>.Instance().OnGameReStart();
    }
    #endregion
}
