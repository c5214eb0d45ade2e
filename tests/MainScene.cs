/*
 * Builds the Main scene for the tests and keeps its pieces in the static Current so tests can
 * reach them. It makes the camera, the circle, and the ring on ReeVoo of turrets, triangles and
 * defences. It fills the GamePanel with every object it references and adds the hidden panels
 * UIManager looks up, the star panel, and the BuilderController with its emitters and ball
 * prefabs. Build replaces Current with a new instance on every call. Make keeps its order: the
 * ring exists before the panel parts that point at it, and Panel.BuilderController is set only
 * after BuilderList fills Builders.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The Main scene: the ring, the circle, the builders and the game's panels.</summary>
public class MainScene
{
    public GamePanel Panel;
    public GameObject ReeVoo;
    /// <summary>
    /// Fixed at four each, matching the four loops and the modulo-4 neighbour arithmetic below.
    /// </summary>
    public TriangleController[] Triangles = new TriangleController[4];
    public DefController[] Defences = new DefController[4];
    public BuilderController Builders;
    public CircleController Circle;
    public Controller Touch;

    /// <summary>
    /// Set by Build and holding the last scene it built.
    /// </summary>
    public static MainScene Current;

    public static void Build()
    {
        Current = new MainScene();
        Current.Make();
    }

    private void Make()
    {
        Scenes.Add(null, "Main Camera", typeof(Camera), typeof(Animator));
        Scenes.Add(null, "BG");
        Scenes.Add(null, "emoji", typeof(Animator));
        ReeVoo = Scenes.Add(null, "ReeVoo", typeof(Animator), typeof(Animation));
        GameObject canvas = Scenes.Add(null, "Canvas");
        GameObject panel = Scenes.Add(canvas, "GamePanel", typeof(GamePanel));
        Panel = panel.GetComponent<GamePanel>();
        GameObject circle = Scenes.Add(null, "Circle", typeof(CircleController), typeof(Animator), typeof(Collider2D));
        circle.tag = "circle";
        Circle = circle.GetComponent<CircleController>();
        Circle.Gp = Panel;

        // The ring: MainBody 0-3 attack turrets, 4-7 triangles, 8-11 defences between them.
        Panel.MainBody = new GameObject[12];
        for (int i = 0; i < 4; i++)
        {
            // The four turrets are made hidden under ReeVoo.
            Panel.MainBody[i] = Prefabs.Hidden(ReeVoo, "Turret" + i, typeof(SpriteRenderer), typeof(Animator));
        }
        for (int i = 0; i < 4; i++)
        {
            GameObject tri = Scenes.Add(ReeVoo, "Triangle" + i, typeof(TriangleController), typeof(SpriteRenderer), typeof(Animator), typeof(Collider2D));
            tri.tag = "triangle";
            Scenes.Add(tri, "colorstatu", typeof(SpriteRenderer));
            Triangles[i] = tri.GetComponent<TriangleController>();
            // Even triangles start Red and odd ones Orange: 0 and 2 red, 1 and 3 orange.
            Triangles[i].ColorStatu = i % 2 == 0 ? TriangleController.ColorStatusEffect.Red : TriangleController.ColorStatusEffect.Orange;
            Triangles[i].ColorSprites = Scenes.Sprites("color", 3);
            Panel.MainBody[4 + i] = tri;
        }
        for (int i = 0; i < 4; i++)
        {
            GameObject def = Scenes.Add(ReeVoo, "Defence" + i, typeof(DefController), typeof(Collider2D));
            def.tag = "def";
            Defences[i] = def.GetComponent<DefController>();
            Defences[i].Def = Scenes.Add(def, "Def", typeof(Animator), typeof(SpriteRenderer));
            // Defence i sits between triangle i and the next one round the ring, so defence 3
            // wraps to triangles 3 and 0.
            Defences[i].Triangles = new[] { Triangles[i].gameObject, Triangles[(i + 1) % 4].gameObject };
            Panel.MainBody[8 + i] = def;
        }
        // This runs as a separate pass because triangle i needs defence (i+3)%4, which the loop
        // above creates later for i = 0. Triangle 0 gets defences 3 and 0, matching the defences'
        // own pairing.
        for (int i = 0; i < 4; i++)
        {
            Triangles[i].Def = new[] { Defences[(i + 3) % 4].gameObject, Defences[i].gameObject };
        }

        Panel.BG = Scenes.Add(Scenes.Add(panel, "Bar"), "Fill", typeof(Image)).GetComponent<Image>();
        Panel.BG.fillAmount = 0.04f;
        Panel.Header = Scenes.Add(panel, "Header", typeof(Image)).GetComponent<Image>();
        Panel.Board = Scenes.Sprites("board", 7);
        Panel.HitPanel = Scenes.Add(panel, "HitPanel", typeof(Animation));
        Panel.FireUp = Prefabs.Make("FireUp", "Untagged");
        Panel.Combo = Prefabs.Make("Combo", "Untagged", typeof(Image));
        Scenes.Add(Panel.Combo, "Text", typeof(Text)).GetComponent<Text>().text = "x";
        Panel.Level = Scenes.Add(panel, "Level", typeof(Text), typeof(Animation));
        Panel.DarkTip = Scenes.Add(panel, "DarkTip", typeof(Animation));
        // Fire_Ready and Fire both start hidden.
        Panel.Fire_Ready = Prefabs.Hidden(panel, "Fire_Ready", typeof(Button));
        Panel.Fire = Prefabs.Hidden(panel, "Fire", typeof(Button));
        Panel.AttackMode = Scenes.Add(panel, "AttackMode");
        Panel.LaserBt = Scenes.Add(panel, "LaserBt", typeof(Image), typeof(Button));
        Scenes.Add(Panel.LaserBt, "Icon", typeof(Image));
        Scenes.Add(Panel.LaserBt, "Count", typeof(Text));
        Scenes.Add(Panel.LaserBt, "Cd", typeof(Animator), typeof(Cd));
        Panel.MainShield = Prefabs.Hidden(ReeVoo, "MainShield");
        Panel.Skin = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            Panel.Skin[i] = Scenes.Add(null, "Skin" + i);
            // Only the first of the six skins starts active.
            Panel.Skin[i].SetActive(i == 0);
        }
        Panel.Role = new GameObject[9];
        for (int i = 0; i < 9; i++)
        {
            Panel.Role[i] = Prefabs.Hidden(panel, "Role" + i);
            // Each of the nine hidden role objects carries a Cat child with an Animator.
            Scenes.Add(Panel.Role[i], "Cat", typeof(Animator));
        }
        Panel.Item = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            Panel.Item[i] = Prefabs.Hidden(ReeVoo, "Laser" + i, typeof(Item), typeof(Collider2D));
            // Two hidden lasers under ReeVoo are tagged Laser, each with an Item and a collider.
            Panel.Item[i].tag = "Laser";
        }
        Panel.BG_Partical = Scenes.Add(null, "BG_Partical");
        Panel.BG_Partical_Boss = Prefabs.Hidden(null, "BG_Partical_Boss");
        Panel.bullet = Prefabs.Make("Bullet", "bullet", typeof(Bullet), typeof(Collider2D)).GetComponent<Bullet>();
        // The bullet prefab's effects is the Explosion prefab.
        Panel.bullet.effects = Prefabs.Make("Explosion", "Untagged");
        Scenes.Add(panel, "Main_Score", typeof(Text));
        // Touch carries both a Controller and a GameController, and its two bars are Images
        // beneath it.
        GameObject touch = Scenes.Add(panel, "Touch", typeof(Controller), typeof(GameController));
        Touch = touch.GetComponent<Controller>();
        Touch.LeftBar = Scenes.Add(touch, "LeftBar", typeof(Image)).GetComponent<Image>();
        Touch.RightBar = Scenes.Add(touch, "RightBar", typeof(Image)).GetComponent<Image>();
        Scenes.Add(panel, "RightTouch", typeof(RightController), typeof(CanvasGroup));

        // These run after the GamePanel is filled in. BuilderList is the only place that sets
        // Builders, which the next line reads.
        Panels(canvas);
        Scenes.StarPanel(canvas);
        BuilderList();
        Panel.BuilderController = Builders.gameObject;
    }

    private void Panels(GameObject canvas)
    {
        // Every panel is created hidden under the Canvas; GetUI still finds inactive panels, as
        // CoreTests checks.
        Prefabs.Hidden(canvas, "PausePanel", typeof(PausePanel), typeof(Animator));
        Prefabs.Hidden(canvas, "ClockPanel", typeof(ClockPanel), typeof(Image), typeof(AudioSource));
        Prefabs.Hidden(canvas, "FreezePanel", typeof(FreezePanel), typeof(Image), typeof(AudioSource));
        Prefabs.Hidden(canvas, "AttackPanel", typeof(AttackPanel));
        GameObject dbl = Prefabs.Hidden(canvas, "DoublePanel", typeof(DoublePanel), typeof(Image));
        DoublePanel doublePanel = dbl.GetComponent<DoublePanel>();
        doublePanel.Bar = Scenes.Add(dbl, "Bar", typeof(Image), typeof(Animator)).GetComponent<Image>();
        doublePanel.tip = Scenes.Add(dbl, "Tip", typeof(Animation), typeof(Text));

        // The over panel: scores, the shop (items 8 and 9, notice 10), the stats and the award.
        GameObject over = Prefabs.Hidden(canvas, "OverPanel", typeof(OverPanel), typeof(Animator));
        OverPanel overPanel = over.GetComponent<OverPanel>();
        GameObject scores = Scenes.Add(over, "Scores");
        Scenes.Add(scores, "Scored", typeof(Text));
        Scenes.Add(scores, "HighScore", typeof(Text));
        GameObject shop = Scenes.Add(over, "Shop");
        // Eight text labels, then two shop items, each with an icon, a Buy button and a hidden
        // Owned marker.
        for (int i = 0; i < 8; i++)
        {
            Scenes.Add(shop, "Label" + i, typeof(Text));
        }
        for (int i = 0; i < 2; i++)
        {
            GameObject item = Scenes.Add(shop, "Item" + i);
            Scenes.Add(item, "Icon");
            Scenes.Add(item, "Buy", typeof(Button));
            Prefabs.Hidden(item, "Owned");
        }
        Prefabs.Hidden(shop, "Notice");
        GameObject stats = Scenes.Add(over, "Stats");
        for (int i = 0; i < 6; i++)
        {
            Scenes.Add(stats, "Stat" + i, typeof(Text));
        }
        Scenes.Add(Scenes.Add(stats, "Award"), "Text", typeof(Text));
        overPanel.Stars = Scenes.Add(over, "Stars");
        // Five stars are created, all hidden.
        for (int i = 0; i < 5; i++)
        {
            Prefabs.Hidden(overPanel.Stars, "Star" + i);
        }
        overPanel.emoji = Scenes.Add(over, "Emoji", typeof(Image));
        // Five emoji sprites go with the over panel's Emoji image.
        overPanel.emojisprite = Scenes.Sprites("emoji", 5);
    }

    private void BuilderList()
    {
        GameObject list = Scenes.Add(null, "BuilderList", typeof(BuilderController));
        Builders = list.GetComponent<BuilderController>();
        BlackBall black = Prefabs.Ball<BlackBall>();
        FlashBurst flash = Prefabs.Make("FlashBurst", "Untagged", typeof(FlashBurst), typeof(AudioSource), typeof(Collider2D)).GetComponent<FlashBurst>();
        // FlashBurst is given the black ball prefab and is in turn used as the flash ball's
        // effects.
        flash.blackball = black;
        BlackFlashBall flashBall = Prefabs.Ball<BlackFlashBall>();
        flashBall.effects = flash.gameObject;
        BlackStrengthBall hitBall = Prefabs.Ball<BlackStrengthBall>();
        hitBall.effects = Prefabs.Make("HitBurst", "Untagged", typeof(HitBurst), typeof(Collider2D));
        DoubleScore doubleScore = Prefabs.Ball<DoubleScore>();
        FreezeBall freeze = Prefabs.Ball<FreezeBall>();
        FatBall fat = Prefabs.Ball<FatBall>("fatball");
        // The fat ball is scaled to 0.6, and its Mouth child is handed the freeze and double-score
        // prefabs.
        fat.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
        FatBallChild mouth = Scenes.Add(fat.gameObject, "Mouth", typeof(FatBallChild), typeof(Animator), typeof(Collider2D), typeof(SpriteRenderer)).GetComponent<FatBallChild>();
        mouth.FreezeBall = freeze;
        mouth.DoubleBall = doubleScore;
        // Every quadrant and boss emitter receives this same table. Entry 5 is the BlackBall made
        // above, whose Score the rotation children and the double ball copy.
        Ball[] balls =
        {
            Prefabs.Ball<YellowBall>(), Prefabs.Ball<RedBall>(), Prefabs.Ball<ShieldBall>(), Prefabs.Ball<TimeBall>(),
            doubleScore, black, Prefabs.Ball<BlackCloudBall>(), flashBall, null, Prefabs.Ball<BlackSpeedBall>(), fat, hitBall, freeze
        };
        GameObject rotation = Prefabs.Make("RotationBall", "Untagged", typeof(RotationBalll));
        RotationBalll holder = rotation.GetComponent<RotationBalll>();
        for (int i = 0; i < 2; i++)
        {
            RotationChild child = Scenes.Add(rotation, "Child" + i, typeof(RotationChild), typeof(Collider2D)).GetComponent<RotationChild>();
            // 2 * i - 1 gives -1 and 1, so the two children sit at x = -0.3 and 0.3.
            child.transform.localPosition = new Vector3(0.3f * (2 * i - 1), 0, 0);
            child.Score = balls[5].Score;
            holder.Ball[i] = child.gameObject;
        }
        Eye eye = Prefabs.Make("Eye", "Untagged", typeof(Eye), typeof(Animator)).GetComponent<Eye>();
        // The eye's double ball is built from balls[5], the plain black ball.
        eye.DoubleBall = DoubleBallPrefab(balls[5]);

        List<GameObject>[] quadrants = { Builders.BuilderList1 = new List<GameObject>(), Builders.BuilderList2 = new List<GameObject>(),
            Builders.BuilderList3 = new List<GameObject>(), Builders.BuilderList4 = new List<GameObject>() };
        for (int q = 0; q < 4; q++)
        {
            for (int i = 0; i < 7; i++)
            {
                // The angle in degrees is q*90 + i*12 + 9, converted to radians. Quadrant 0 spans
                // 9° to 81° and quadrant 1 spans 99° to 171°, seven emitters 12° apart on a radius
                // of 3.2.
                float angle = (q * 90 + i * 12 + 9) * (float)System.Math.PI / 180;
                // The name joins q and i, so "Builder03" is quadrant 0, index 3. All of these
                // share the one rotation ball prefab.
                Builder b = Emitter(list, "Builder" + q + i, new Vector3(3.2f * Mathf.Cos(angle), 3.2f * Mathf.Sin(angle), 0), balls);
                b.Quadrant = q;
                b.Index = i;
                b.RotationBall = rotation;
                quadrants[q].Add(b.gameObject);
            }
        }
        Builders.FatBallBuiderList = new List<GameObject>();
        for (int i = 0; i < 2; i++)
        {
            // Two fat-ball emitters sit at (3, 3) and (-3, 3), each holding only the fat ball.
            Builders.FatBallBuiderList.Add(Emitter(list, "FatBuilder" + i, new Vector3(3 - 6 * i, 3, 0), new Ball[] { fat }).gameObject);
        }
        Builders.BossBuilderList = new List<GameObject>();
        for (int i = 0; i < 12; i++)
        {
            // Twelve boss emitters are spaced 30° apart on radius 4; i = 3 lands at (0, 4). They
            // all share the one eye.
            Builder b = Emitter(list, "BossBuilder" + i, new Vector3(4 * Mathf.Cos(i * (float)System.Math.PI / 6), 4 * Mathf.Sin(i * (float)System.Math.PI / 6), 0), balls);
            b.eye = eye;
            Builders.BossBuilderList.Add(b.gameObject);
        }
    }

    /// <summary>
    /// Adds a Builder under the list at the given position. The array is assigned by reference, so
    /// every builder given the shared table sees the same array object.
    /// </summary>
    private static Builder Emitter(GameObject list, string name, Vector3 position, Ball[] balls)
    {
        Builder b = Scenes.Add(list, name, typeof(Builder)).GetComponent<Builder>();
        b.transform.position = position;
        b.ball = balls;
        return b;
    }

    /// <summary>A carrier with its two child balls and the two control points of each one's curve.</summary>
    private static GameObject DoubleBallPrefab(Ball black)
    {
        GameObject prefab = Prefabs.Make("DoubleBall", "Untagged", typeof(DoubleBall));
        DoubleBall carrier = prefab.GetComponent<DoubleBall>();
        // Each list holds the target first and the control node second. The nodes sit at (1, 1, 0)
        // and (1, -1, 0), mirrored about the x axis.
        carrier.Game_Trans1 = new List<Transform> { Scenes.Add(prefab, "taget_1").transform, Scenes.Add(prefab, "node_1").transform };
        carrier.Game_Trans2 = new List<Transform> { Scenes.Add(prefab, "taget_2").transform, Scenes.Add(prefab, "node_2").transform };
        carrier.Game_Trans1[1].localPosition = new Vector3(1, 1, 0);
        carrier.Game_Trans2[1].localPosition = new Vector3(1, -1, 0);
        for (int i = 0; i < 2; i++)
        {
            ChildBall child = Scenes.Add(prefab, "Half" + i, typeof(ChildBall), typeof(Collider2D)).GetComponent<ChildBall>();
            // Both halves are tagged blackball with function BLACKDOUBLE, and take Score and
            // effects from the ball passed in.
            child.tag = "blackball";
            child.Ballfunc = Ball.BallFunction.BLACKDOUBLE;
            child.Score = black.Score;
            child.effects = black.effects;
            carrier.Ball[i] = child.gameObject;
        }
        return prefab;
    }
}
