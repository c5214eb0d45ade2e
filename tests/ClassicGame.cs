using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>A classic game in the Main scene, started as the mode choice starts it.</summary>
public abstract class ClassicGame : Game
{
    protected MainScene Scene;
    protected GameManager Gm;

    protected void StartGame(bool firstGame = false)
    {
        GameSettings.Instance.PrimaryFlag = firstGame;
        Engine.RegisterScene("Main", MainScene.Build);
        Engine.RegisterScene("StartScene", Scenes.StartScene);
        SceneManager.LoadScene("Main");
        GameManager.Instance().OnGameStart();
        Engine.Frame();
        Engine.Frame();
        Scene = MainScene.Current;
        Gm = GameManager.Instance();
    }

    /// <summary>What the engine sends while two colliders meet: enter, then stay, to both.</summary>
    protected static void Touch(GameObject ball, GameObject other)
    {
        foreach (string message in new[] { "OnTriggerEnter2D", "OnTriggerStay2D" })
        {
            if (!ball.activeInHierarchy || !other.activeInHierarchy) return;
            ball.SendMessage(message, other.GetComponent<Collider2D>());
            other.SendMessage(message, ball.GetComponent<Collider2D>());
        }
    }

    /// <summary>Red on triangle 0 and yellow on triangle 1 raise defence 0 between them.</summary>
    protected void FillDefence0()
    {
        Touch(Spawn(1), Scene.Triangles[0].gameObject);
        Touch(Spawn(0), Scene.Triangles[1].gameObject);
    }

    /// <summary>Spawns a ball from emitter (quadrant, index) of the Main scene's builders.</summary>
    protected GameObject Spawn(int ball, int quadrant = 0, int index = 3)
    {
        Emitter(quadrant, index).CreateBall(ball);
        return Gm.BallList[Gm.BallList.Count - 1];
    }

    protected Builder Emitter(int quadrant, int index)
    {
        return (quadrant == 0 ? Scene.Builders.BuilderList1 : quadrant == 1 ? Scene.Builders.BuilderList2
            : quadrant == 2 ? Scene.Builders.BuilderList3 : Scene.Builders.BuilderList4)[index].GetComponent<Builder>();
    }

    /// <summary>Plays for a while; balls that reach the ring burst there, as the ring's colliders would make them.</summary>
    protected void Play(float seconds)
    {
        for (int i = 0; i < Mathf.RoundToInt(seconds / 0.02f); i++)
        {
            Engine.Frame();
            foreach (GameObject ball in Gm.BallList.ToArray())
            {
                if (ball != null && ball.activeInHierarchy && ball.transform.position.magnitude < 1.5f) ball.GetComponent<Ball>().Bomb(0.5f);
            }
        }
    }

    protected void RunUntil(Func<bool> done, float limit = 60f)
    {
        for (float t = 0; t < limit && !done(); t += 0.02f) Play(0.02f);
        Assert.True(done());
    }

    protected static float Angle(Transform t)
    {
        return (float)(2 * Math.Atan2(t.rotation.z, t.rotation.w) * 180 / Math.PI);
    }
}
