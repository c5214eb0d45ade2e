/*
 * Drives a classic game through colour, black and shield hits and checks scoring, combos, defences
 * and the circle. Each test starts a game, spawns balls and touches them onto triangles, defences
 * or the circle, then reads the game manager, scene objects and UI panels. Engine.Run advances
 * time so timed effects can be seen ending. State is shared through GameSettings, the game manager
 * and the scene built by StartGame, so each assertion depends on the hits made before it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Hits and scoring on triangles, defences and the circle.</summary>
public class ScoringTests : ClassicGame
{
    [Fact]
    public void ColourBallsBuildADefenceAndBlockedBlackBallsScoreAndCountCombos()
    {
        StartGame(firstGame: true);
        // Emitter 0, which the first timed spawns (index 2 or 3) never take.
        GameObject red = Spawn(1, 0, 0);
        Builder emitter = Scene.Builders.BuilderList1[0].GetComponent<Builder>();
        // Statu is 1 while the spawned ball holds emitter 0; the hit sets it back to 0, which
        // frees the emitter.
        Assert.Equal(1, emitter.Statu);
        Touch(red, Scene.Triangles[0].gameObject);
        Assert.False(red.activeSelf);
        Assert.Equal(0, emitter.Statu);
        Assert.Equal(TriangleController.ColorStatusEffect.Red, Scene.Triangles[0].ColorStatu);
        Assert.Same(Scene.Triangles[0].ColorSprites[0], Scene.Triangles[0].transform.Find("colorstatu").GetComponent<SpriteRenderer>().sprite);
        Assert.False(Scene.Defences[0].isActive);

        // Same colours make no defence; different ones do.
        Touch(Spawn(1), Scene.Triangles[1].gameObject);
        Assert.False(Scene.Defences[0].isActive);
        Touch(Spawn(0), Scene.Triangles[1].gameObject);
        Assert.True(Scene.Defences[0].isActive);
        Assert.Equal(2, Gm.ColorExChange);

        GameObject black = Spawn(5);
        // A black ball on an active defence is absorbed rather than passing through. At Multiple 1
        // it scores 2 and starts the combo.
        Touch(black, Scene.Defences[0].gameObject);
        Assert.False(black.activeSelf);
        Assert.Equal(2, Gm.Score);
        Assert.Equal(1, Gm.Combo);
        Assert.Equal(1, Gm.Defence);
        Text popup = GameObject.Find("Combo(Clone)").GetComponentInChildren<Text>();
        Assert.Equal("x1", popup.text);

        // Every tenth combo doubles the score, from that ball on.
        for (int i = 0; i < 9; i++)
        {
            // Varies the second and third Spawn arguments with i, cycling through 0–3 and 0–6.
            Touch(Spawn(5, i % 4, i % 7), Scene.Defences[0].gameObject);
        }
        // Ten blocked balls bring Combo to 10. Balls one to nine add 2 each and the tenth is
        // already doubled, so 2 + 8 × 2 + 4 = 22; the next ball adds 4, giving 26.
        Assert.Equal(22, Gm.Score);
        Assert.Equal(2, Gm.Multiple);
        Assert.True(Singleton<UIManager>.Instance.GetUI<DoublePanel>().IsAppear);
        Touch(Spawn(5), Scene.Defences[0].gameObject);
        Assert.Equal(26, Gm.Score);
        // Just over 8 seconds later the doubling has ended, the double panel is hidden and the
        // combo popup has been removed.
        Engine.Run(8.1f);
        Assert.Equal(1, Gm.Multiple);
        Assert.False(Singleton<UIManager>.Instance.GetUI<DoublePanel>().IsAppear);
        Assert.Null(GameObject.Find("Combo(Clone)"));
    }

    [Fact]
    public void ABlackBallBreaksATriangleForAWhileAndTheShieldItemSavesTheCircleOnce()
    {
        // Item1 is set before StartGame so the shield shows from the start. The shield hit later
        // saves it back to false.
        GameSettings.Instance.Data.Item1 = true;
        StartGame(firstGame: true);
        FillDefence0();
        Gm.Combo = 7;
        // With defence 0 full and Combo at 7, one black ball on triangle 1 breaks the triangle,
        // takes defence 0 down with it and resets the combo.
        Touch(Spawn(5), Scene.Triangles[1].gameObject);
        Assert.False(Scene.Triangles[1].isActive);
        Assert.False(Scene.Defences[0].isActive);
        Assert.Equal(0, Gm.Combo);
        // A broken triangle lets balls through.
        GameObject yellow = Spawn(0);
        Touch(yellow, Scene.Triangles[1].gameObject);
        Assert.True(yellow.activeSelf);
        // Within 4.3 seconds the broken triangle is active again.
        Engine.Run(4.3f);
        Assert.True(Scene.Triangles[1].isActive);

        // The shield item takes the first black ball on the circle.
        Assert.True(Scene.Panel.MainShield.activeSelf);
        Touch(Spawn(5), Scene.Circle.gameObject);
        Assert.False(GameSettings.Instance.Data.Item1);
        Assert.False(Scene.Panel.MainShield.activeSelf);
        Assert.Equal(GameManager.GameState.GameRunning, Gm.GameStatu);
        // With the shield spent, the next black ball on the circle ends the game.
        Touch(Spawn(5), Scene.Circle.gameObject);
        Assert.Equal(GameManager.GameState.GameOver, Gm.GameStatu);
    }
}
