/*
 * Checks the special balls of a classic game: time freeze, circle slowdown, score doubling,
 * rotating pairs, the boss double ball, and the hit, fat and flash balls. Each test starts a game
 * and fills defence 0 so that blocked balls can score. It then spawns a special ball or waits for
 * one, triggers it by touching or by sending its trigger messages directly, and reads ball speeds,
 * tags, timers, panels and scores. Engine.Run and Engine.Frame advance time, while RunUntil waits,
 * with a time limit, for balls made by the game's own timed spawns.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The special balls.</summary>
public class SpecialBallTests : ClassicGame
{
    [Fact]
    public void TimeFreezeAndDoubleScoreBallsChangeTheGameForAWhile()
    {
        StartGame(firstGame: true);
        FillDefence0();
        GameObject black = Spawn(5, 2);
        // The speed is read before the freeze so the restored value can be compared with it
        // afterwards.
        float speed = black.GetComponent<Ball>().speed;

        // A type-3 ball on the circle freezes time. The black ball keeps a hundredth of its speed
        // and the "timestop" tag until the 7.1 seconds below have run.
        Touch(Spawn(3), Scene.Circle.gameObject);
        Assert.Equal(speed / 100, black.GetComponent<Ball>().speed, 6);
        Assert.Equal("timestop", black.tag);
        Assert.True(Singleton<UIManager>.Instance.GetUI<ClockPanel>().IsAppear);
        Assert.True(Gm.timer.IsPause && Scene.Panel.BossTimer.IsPause);
        Assert.Equal(1, Gm.ColorBall);
        Engine.Run(7.1f);
        Assert.Equal(speed, black.GetComponent<Ball>().speed, 6);
        Assert.Equal("blackball", black.tag);
        Assert.False(Singleton<UIManager>.Instance.GetUI<ClockPanel>().IsAppear);
        Assert.False(Gm.timer.IsPause);

        // Ball 12 on the defence slows the circle to 0.7 for about 5 seconds and still scores the
        // usual 2.
        Touch(Spawn(12), Scene.Defences[0].gameObject);
        Assert.True(Singleton<UIManager>.Instance.GetUI<FreezePanel>().IsAppear);
        Assert.Equal(0.7f, Singleton<LevelManager>.Instance.CircleSpeed);
        Assert.Equal(2, Gm.Score);
        Engine.Run(5.1f);
        Assert.Equal(1f, Singleton<LevelManager>.Instance.CircleSpeed);
        Assert.False(Singleton<UIManager>.Instance.GetUI<FreezePanel>().IsAppear);

        // Two doubling balls compound, taking Multiple from 1 to 2 to 4. After 8.1 seconds
        // Multiple is 1 again, although DoubleTime still exceeds 13.
        Touch(Spawn(4), Scene.Circle.gameObject);
        Touch(Spawn(4), Scene.Circle.gameObject);
        Assert.Equal(4, Gm.Multiple);
        Assert.True(Singleton<UIManager>.Instance.GetUI<DoublePanel>().IsAppear);
        Engine.Run(8.1f);
        Assert.Equal(1, Gm.Multiple);
        Assert.True(Gm.DoubleTime > 13);
    }

    [Fact]
    public void RotationAndEyeBallsSplitIntoBallsThatScoreOnTheDefence()
    {
        StartGame(firstGame: true);
        FillDefence0();
        Spawn(8);
        // FindObjectOfType returns the one live holder. Both of its balls are also listed in
        // Gm.BallList.
        RotationBalll holder = Object.FindObjectOfType<RotationBalll>();
        GameObject[] pair = { holder.Ball[0], holder.Ball[1] };
        Assert.Subset(Gm.BallList.ToHashSet(), pair.ToHashSet());
        // After half a second the holder has moved to within 5 units of the origin.
        Engine.Run(0.5f);
        Assert.True(holder.transform.position.magnitude < 5);
        Touch(holder.Ball[0], Scene.Defences[0].gameObject);
        // Each split ball scores 6 on the defence: 0 + 6 = 6, then 12.
        Assert.Equal(6, Gm.Score);
        Touch(holder.Ball[1], Scene.Defences[0].gameObject);
        Assert.Equal(12, Gm.Score);
        // Two frames pass before the emptied holder is destroyed. Unity's == makes a destroyed
        // object compare equal to null, and both balls have left BallList by then.
        Engine.Frame();
        Engine.Frame();
        Assert.True(holder == null);
        Assert.DoesNotContain(pair[0], Gm.BallList);
        Assert.DoesNotContain(pair[1], Gm.BallList);

        // Ball 13 comes from the first boss emitter. The double ball exists 2.2 seconds later, and
        // no Eye exists yet.
        Scene.Builders.BossBuilderList[0].GetComponent<Builder>().CreateBall(13);
        Engine.Run(2.2f);
        DoubleBall carrier = Object.FindObjectOfType<DoubleBall>();
        GameObject[] halves = { carrier.Ball[0], carrier.Ball[1] };
        Assert.Subset(Gm.BallList.ToHashSet(), halves.ToHashSet());
        Assert.Null(Object.FindObjectOfType<Eye>());
        // After another 1.3 seconds the carrier is gone and both halves are unparented. A half's
        // position changing over one frame shows it moves on its own.
        Engine.Run(1.3f);
        Assert.True(carrier == null);
        Assert.All(halves, h => Assert.Null(h.transform.parent));
        Vector3 at = halves[0].transform.position;
        Engine.Frame();
        Assert.NotEqual(at, halves[0].transform.position);
        int combo = Gm.Combo;
        // The 12 points from the two split balls plus 6 for this half give 18. The ordinary combo
        // is read beforehand so that it can be shown unchanged.
        Touch(halves[0], Scene.Defences[0].gameObject);
        Assert.Equal(18, Gm.Score);
        // Halves count boss combos, not combos.
        Assert.Equal(1, Gm.BossCombo);
        Assert.Equal(combo, Gm.Combo);
    }

    [Fact]
    public void HitFlashAndFatBallsBurstOnTheRing()
    {
        StartGame();
        FillDefence0();

        // The hit ball takes three emitters and breaks the triangles its burst touches.
        RunUntil(() => Gm.BallList.Any(b => b.GetComponent<BlackStrengthBall>() != null), 60f);
        GameObject hit = Gm.BallList.First(b => b.GetComponent<BlackStrengthBall>() != null);
        Ball ball = hit.GetComponent<Ball>();
        // Range(-1, 3) yields -1, 0 and 1. This selects the ball's own emitter plus those with the
        // second index one lower and one higher, all expected at Statu 3.
        Builder[] taken = Enumerable.Range(-1, 3).Select(i => Emitter(ball.BuilderInfo[0], ball.BuilderInfo[1] + i)).ToArray();
        Assert.All(taken, b => Assert.Equal(3, b.Statu));
        FillDefence0();
        int score = Gm.Score;
        // Each emitter's counter is captured before the hit, because another ball may also hold a
        // claim on it.
        int[] claims = taken.Select(b => b.counter).ToArray();
        // The hit ball on the defence scores 6 and leaves a HitBurst, which breaks triangle 2 when
        // touched.
        Touch(hit, Scene.Defences[0].gameObject);
        Assert.Equal(score + 6, Gm.Score);
        // Each claim is given back; an emitter still claimed by another ball stays blocked.
        Assert.Equal(claims.Select(c => c - 1), taken.Select(b => b.counter));
        Assert.All(taken.Where(b => b.counter == 0), b => Assert.Equal(0, b.Statu));
        GameObject burst = GameObject.Find("HitBurst(Clone)");
        Touch(burst, Scene.Triangles[2].gameObject);
        Assert.False(Scene.Triangles[2].isActive);

        // The fat ball comes with the third hit-ball tick, eats colour balls, grows and bursts.
        RunUntil(() => Gm.BallList.Any(b => b.tag == "fatball"), 40f);
        GameObject fat = Gm.BallList.First(b => b.tag == "fatball");
        GameObject mouth = fat.transform.GetChild(1).gameObject;
        // After one frame the fat ball sits at scale 0.6. Each colour ball eaten adds 0.05, so two
        // give 0.7 and eight give 1.0.
        Engine.Frame();
        Assert.Equal(0.6f, fat.transform.localScale.x, 4);
        for (int i = 0; i < 8; i++)
        {
            // OnTriggerStay2D is sent straight to the mouth with each spawned ball's collider,
            // without waiting for physics.
            mouth.SendMessage("OnTriggerStay2D", Spawn(0, i % 4, i % 7).GetComponent<Collider2D>());
            if (i == 1)
            {
                // Every second ball plays "out", whose event spits a freeze ball.
                Assert.Equal(0.7f, fat.transform.localScale.x, 4);
                Assert.True(mouth.GetComponent<Animator>().GetBool("out"));
                // Sending "Event" runs what the "out" animation's event calls, so the freeze ball
                // appears at the mouth at once.
                mouth.SendMessage("Event");
                Assert.Contains(Gm.BallList, b => b.GetComponent<FreezeBall>() != null && b.transform.position == mouth.transform.position);
            }
        }
        Assert.False(mouth.GetComponent<Animator>().GetBool("bomb"));
        Assert.Equal(1f, fat.transform.localScale.x, 4);
        // A ninth ball at full size sets "bomb" instead of growing the fat ball further.
        mouth.SendMessage("OnTriggerStay2D", Spawn(1).GetComponent<Collider2D>());
        Assert.True(mouth.GetComponent<Animator>().GetBool("bomb"));
        int doubles = Object.FindObjectsOfType<DoubleScore>().Length;
        // "Bomb" hides the fat ball, resets its scale to 0.6 and leaves exactly one more
        // DoubleScore object.
        mouth.SendMessage("Bomb");
        Assert.False(fat.activeSelf);
        Assert.Equal(0.6f, fat.transform.localScale.x, 4);
        Assert.Equal(doubles + 1, Object.FindObjectsOfType<DoubleScore>().Length);

        // The flash ball's burst turns the colour balls it touches black.
        RunUntil(() => Gm.BallList.Any(b => b.GetComponent<BlackFlashBall>() != null), 30f);
        FillDefence0();
        Touch(Gm.BallList.First(b => b.GetComponent<BlackFlashBall>() != null), Scene.Defences[0].gameObject);
        GameObject flash = GameObject.Find("FlashBurst(Clone)");
        GameObject yellow = Spawn(0);
        Vector3 where = yellow.transform.position;
        // Black balls are counted before the touch, so the check proves that exactly one is added,
        // at the yellow ball's position.
        int blacks = Gm.BallList.Count(b => b.GetComponent<BlackBall>() != null);
        Touch(yellow, flash);
        Assert.False(yellow.activeSelf);
        Assert.Equal(blacks + 1, Gm.BallList.Count(b => b.GetComponent<BlackBall>() != null));
        Assert.Contains(Gm.BallList, b => b.GetComponent<BlackBall>() != null && b.transform.position == where);
    }
}
