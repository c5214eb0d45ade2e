/*
 * Victory screen. Animator triggers "1" and "2" step through holding and opening the chest, and
 * onPlayMusic loops music 5. onEnd stops music, puts GameManager back to idle, and clears all UI
 * before loading StartScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 胜利界面UI
/// </summary>
public class HappyEnding : UIBase
{
    #region init
    public override void Init(params object[] parameters)
    {
        base.Init(parameters);
    }
    public override void OnStart()
    {
        base.OnStart();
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
    public void onPlayMusic()
    {
        MonoSingleton<AudioManager>.Instance().PlayMusic(5, true);
    }
    //握住宝箱
    public void onBoxClick()
    {
        GetComponent<Animator>().SetTrigger("1");
    }
    //打开宝箱
    public void onClick()
    {
        MonoSingleton<AudioManager>.Instance().PlaySound((int)Audio.btn);
        GetComponent<Animator>().SetTrigger("2");

    }
    //返回界面
    public void onEnd()
    {
        MonoSingleton<AudioManager>.Instance().StopMusic();
        MonoSingleton<GameManager>.Instance().OnGameIdle();
        Singleton<UIManager>.Instance.Clear();
        // UIManager is cleared before the scene load so no panel from this scene stays registered.
        SceneManager.LoadScene("StartScene");
    }
}
