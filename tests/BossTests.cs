using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 17 to 20: boss mode.</summary>
public class BossTests : Game
{
    private BossScene Scene;

    private void Enter(int stars, int unlocked = 0, bool guide = true)
    {
        GameSettings.Instance.Data.StarAmount = stars;
        GameSettings.Instance.BossUnLocked = unlocked;
        GameSettings.Instance.BossGuide = guide;
        Engine.RegisterScene("BossMode", BossScene.Build);
        Engine.RegisterScene("StartScene", Scenes.StartScene);
        SceneManager.LoadScene("BossMode");
        Engine.Frame();
        Engine.Frame();
        Scene = BossScene.Current;
        if (guide)
        {
            // The intro's animation event shows the level choice.
            Scene.Intro.GetComponent<BossStart>().Event();
        }
        Engine.Frame();
    }

    /// <summary>Starts a level without the boss guide.</summary>
    private void Play(int level)
    {
        Enter(100, 4, false);
        new System.Action[] { Scene.Choose.onLocked0, Scene.Choose.onLocked1, Scene.Choose.onLocked2, Scene.Choose.onLocked3, Scene.Choose.onLocked4 }[level]();
        Scene.Choose.onStartClick();
        Engine.Frame();
    }

    [Fact]
    public void ChoosingALevelCostsItsStarsAndTheGuideComesOnce()
    {
        Enter(25, 2);
        BossChoosePanel choose = Scene.Choose;
        Assert.True(choose.gameObject.activeSelf && !Scene.Intro.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(choose.transform.GetChild(8).GetChild(0).gameObject.activeSelf);
        Assert.False(choose.transform.GetChild(9).GetChild(0).gameObject.activeSelf);
        Assert.True(choose.transform.GetChild(3).gameObject.activeSelf);

        choose.onLocked2();
        Assert.Equal(2, Scene.Manager.BossLevel);
        choose.onStartClick();
        Assert.True(choose.transform.GetChild(13).gameObject.activeSelf);
        Assert.Equal(25, GameSettings.Instance.Data.StarAmount);

        choose.onLocked1();
        choose.onStartClick();
        Assert.Equal(5, Saved().Data.StarAmount);
        Assert.Equal(1, Saved().Data.ChallengeAmount);
        Assert.False(Saved().BossGuide);
        Assert.True(choose.Guide.activeSelf && !choose.Bt.activeSelf);
        Assert.False(GameObject.Find("StarPanel") != null);
        Engine.Run(9.1f);
        Assert.True(choose.Bt.activeSelf);
        choose.onShowbtclick();
        Assert.True(choose.Ban.activeSelf && choose.Panel.activeSelf && Scene.Manager.BG[1].activeSelf);
        Assert.True(GameManager.Instance().GameTimer.IsStart);
        Engine.Frame();

        // The next time there is no guide, and going back leaves boss mode.
        Restart();
        Enter(0, 2, false);
        Assert.True(Scene.Choose.gameObject.activeSelf && !Scene.Intro.activeSelf);
        Scene.Choose.onStartClick();
        Assert.True(Scene.Ban.gameObject.activeSelf && Scene.Manager.BG[0].activeSelf);
        Assert.False(Scene.Choose.Guide.activeSelf);
        Engine.Frame();
        Restart();
        Enter(0, 0, false);
        Scene.Choose.onBack();
        Engine.Run(0.1f);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Singleton<UIManager>.Instance.GetUI<StartPanel>().IsAppear);
        Assert.Equal(GameManager.GameState.GameIdle, GameManager.Instance().GameStatu);
    }
}
