/*
 * Builds the whole BossMode scene in code: Build creates a new BossScene, stores it in Current,
 * and Make wires up the camera, the ReeVoo ring, the canvas, the rotating shield, the builder
 * manager with its boss and pooled balls, the final stage and the panels. The tests reach most
 * objects by child index rather than by name, so the order in which children are added is part of
 * what they rely on. For example, the choose panel's Level2 slot is child 8 and its Notice is
 * child 13. Make also runs in a fixed order because later steps read fields set by earlier ones.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The BossMode scene: the level choice, the boss builders, the shield ring and the final stage.</summary>
public class BossScene
{
    /// <summary>
    /// The public fields hand the built components to the tests, so nothing has to be searched for
    /// by name after Build.
    /// </summary>
    public BuilderManager Manager;
    public BossChoosePanel Choose;
    public BossCircle Circle;
    public Ban Ban;
    /// <summary>
    /// Defences, Arms and Targets are sized four and filled by index in the loops below. A loop
    /// running past four would throw IndexOutOfRangeException.
    /// </summary>
    public Defences[] Defences = new Defences[4];
    public GameObject Final;
    public BossArm[] Arms = new BossArm[4];
    public IKPos[] Targets = new IKPos[4];
    public BossBody Body;
    public BossGun Gun;
    public FinalDot Dot;
    public GameObject Intro;

    /// <summary>
    /// Current is replaced on every Build, so after a scene reload it points at the new scene. The
    /// tests use Assert.NotSame against it to detect a reload.
    /// </summary>
    public static BossScene Current;

    public static void Build()
    {
        Current = new BossScene();
        Current.Make();
    }

    /// <summary>
    /// Prefabs.Make gets only the extra types, and T is added to the returned object afterwards.
    /// The component is returned rather than the GameObject, so callers can set its fields straight
    /// away.
    /// </summary>
    private static T Prefab<T>(string name, string tag, params System.Type[] more) where T : Component
    {
        GameObject go = Prefabs.Make(name, tag, more);
        return go.AddComponent<T>();
    }

    private void Make()
    {
        GameObject camera = Scenes.Add(null, "Main Camera", typeof(Camera), typeof(Animator));
        Scenes.Add(null, "emoji", typeof(Animator));
        GameObject reevoo = Scenes.Add(null, "ReeVoo", typeof(Animator));
        // Seven parts are made and only Part0 to Part2 start active (i < 3). Part6 is child 6,
        // which the final-stage test expects to be active. The targets added in FinalStage follow
        // as children 7 to 10.
        for (int i = 0; i < 7; i++)
        {
            GameObject part = Scenes.Add(reevoo, "Part" + i);
            part.SetActive(i < 3);
        }
        GameObject canvas = Scenes.Add(null, "Canvas");
        // Circle.Sp is looked up later by the name StarPanel, so this star panel must exist and be
        // active by the end of Make.
        Scenes.StarPanel(canvas);

        // The rotating shield: four pieces, the circle beside them, and the auto-turn arrows at child 9.
        GameObject ban = Prefabs.Hidden(null, "Ban", typeof(Ban));
        Ban = ban.GetComponent<Ban>();
        for (int i = 0; i < 4; i++)
        {
            // The shield pieces are children 0 to 3 of the shield, and each piece is given the
            // main camera.
            GameObject piece = Scenes.Add(ban, "Defence" + i, typeof(Defences), typeof(Collider2D));
            piece.tag = "Defences";
            Defences[i] = piece.GetComponent<Defences>();
            Defences[i].Camera = camera;
        }
        // Circle_0 becomes child 4, right after the four pieces.
        GameObject circle = Scenes.Add(ban, "Circle_0", typeof(BossCircle), typeof(Animator), typeof(Collider2D));
        circle.tag = "circle";
        Circle = circle.GetComponent<BossCircle>();
        // The loop starts at 5 so that Deco5 to Deco8 sit at children 5 to 8, which puts Arrows at
        // child 9.
        for (int i = 5; i < 9; i++)
        {
            Scenes.Add(ban, "Deco" + i);
        }
        GameObject arrows = Scenes.Add(ban, "Arrows");
        Scenes.Add(Scenes.Add(arrows, "Left"), "Anim", typeof(Animator));
        Scenes.Add(Scenes.Add(arrows, "Right"), "Anim", typeof(Animator));
        // The controller lives on the canvas, not on the shield. Its CanvasGroup is the one whose
        // blocksRaycasts the wind test checks.
        Ban.Controller = Scenes.Add(canvas, "Controller", typeof(RightController), typeof(CanvasGroup));

        GameObject list = Scenes.Add(null, "BuilderList", typeof(BuilderManager));
        Manager = list.GetComponent<BuilderManager>();
        Manager.Boss = BossPrefab();
        // There is one background per level, 0 to 4, and the tests check BG[BossLevel] to see
        // which level is running.
        Manager.BG = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            Manager.BG[i] = Prefabs.Hidden(null, "BossBG" + i);
        }
        Manager.BuilderList1 = new List<GameObject>();
        Manager.BuilderList2 = new List<GameObject>();
        Manager.BossBuilderList = new List<GameObject>();
        // i % 5 == 3 picks a splitting ball, so Ball3, Ball8, Ball13 and Ball18 are SperateBalll
        // and the other sixteen are NormalBall.
        BossModeBall[] balls = new BossModeBall[20];
        for (int i = 0; i < 20; i++)
        {
            balls[i] = i % 5 == 3 ? Sperate("Ball" + i) : Normal("Ball" + i);
        }
        // Fourteen builders are spread evenly on a circle of radius 4, since 14 × 0.4488 rad ≈
        // 6.283, one full turn. Builder 0 sits at (4, 0, 0) and builder 7 at about (−4, 0, 0). All
        // of them share the same balls array.
        for (int i = 0; i < 14; i++)
        {
            GameObject b = Scenes.Add(list, "BossBuilder" + i, typeof(BossModeBuilder));
            b.transform.position = new Vector3(4 * Mathf.Cos(i * 0.4488f), 4 * Mathf.Sin(i * 0.4488f), 0);
            b.GetComponent<BossModeBuilder>().ball = balls;
            Manager.BossBuilderList.Add(b);
        }
        // Final must be set before FinalStage, which parents the body, arms, end and dot under it.
        // The circle and the stage tip are handed the same object.
        Final = Prefabs.Hidden(null, "BossFinal");
        Manager.BossFinal = Final;
        Circle.boss = Final;
        Manager.Bosstip = Prefabs.Hidden(canvas, "Bonus", typeof(BossBonus));
        Scenes.Add(Manager.Bosstip, "Stars", typeof(Text));
        GameObject tip = Scenes.Add(canvas, "StageTip", typeof(Animator), typeof(BossChahua));
        tip.GetComponent<BossChahua>().Boss = Final;
        // Bonus and tip are linked both ways here: the tip knows Final, and the bonus knows the
        // tip.
        Manager.Bosstip.GetComponent<BossBonus>().Bosstip = tip;
        FinalStage(reevoo);

        // This runs after the builder list and the shield exist, because the choose panel is given
        // references to both.
        ChoosePanel(canvas, list, ban);
        // The over panel's children end up as High 0, Progress 1, Retry 2, Back 3, Title 4,
        // Percent 5, Bar 6 and Notice 7. The tests read Notice as child 7 and the Value text as
        // High's child 1.
        BossOverPanel over = Prefabs.Hidden(canvas, "BossOverPanel", typeof(BossOverPanel), typeof(Animator)).GetComponent<BossOverPanel>();
        over.High = Prefabs.Hidden(over.gameObject, "High");
        Scenes.Add(over.High, "Label", typeof(Text));
        Scenes.Add(over.High, "Value", typeof(Text));
        over.Progesss = Scenes.Add(over.gameObject, "Progress");
        // There is one progress marker per level 0 to 4, and the tests index them by level.
        for (int i = 0; i < 5; i++)
        {
            Prefabs.Hidden(over.Progesss, "Level" + i);
        }
        Scenes.Add(over.gameObject, "Retry", typeof(Button));
        Scenes.Add(over.gameObject, "Back", typeof(Button));
        Scenes.Add(over.gameObject, "Title", typeof(Text));
        Scenes.Add(over.gameObject, "Percent", typeof(Text));
        Scenes.Add(over.gameObject, "Bar", typeof(Image));
        Prefabs.Hidden(over.gameObject, "Notice");
        // GameObject.Find returns only active objects, so this depends on an active object named
        // StarPanel existing at this point.
        Circle.Sp = GameObject.Find("StarPanel");
        Prefabs.Hidden(canvas, "HappyEnding", typeof(HappyEnding), typeof(Animator));
    }

    /// <summary>
    /// The choose panel's children come out as Title 0, Back 1, Unlocked1–4 at 2–5, Start 6,
    /// Level1–4 at 7–10, Level0 11, Marker 12, Notice 13 and Role0–8 at 14–22.
    /// </summary>
    private void ChoosePanel(GameObject canvas, GameObject list, GameObject ban)
    {
        GameObject go = Prefabs.Hidden(canvas, "BossChoosePanel", typeof(BossChoosePanel));
        Choose = go.GetComponent<BossChoosePanel>();
        // The intro is a sibling on the canvas and points at the choose panel. The tests call its
        // Event when the guide is on.
        Intro = Scenes.Add(canvas, "Intro", typeof(BossStart), typeof(Animator));
        Intro.GetComponent<BossStart>().Pl = go;
        Choose.BuildMrg = list;
        Choose.Ban = ban;
        Scenes.Add(go, "Title", typeof(Text));
        Scenes.Add(go, "Back", typeof(Button));
        for (int i = 1; i < 5; i++)
        {
            Prefabs.Hidden(go, "Unlocked" + i);
        }
        Scenes.Add(go, "Start", typeof(Button));
        // Each slot has Open as child 0, then Lock and LockText. The Open buttons are offset 100 ×
        // i along x, so Level3's sits at 300.
        for (int i = 1; i < 5; i++)
        {
            GameObject slot = Scenes.Add(go, "Level" + i);
            Prefabs.Hidden(slot, "Open", typeof(Button)).transform.localPosition = new Vector3(100 * i, 0, 0);
            Scenes.Add(slot, "Lock");
            Scenes.Add(slot, "LockText", typeof(Text));
        }
        // Level0 has no slot and is a plain button. It is added after the slots so the Level1–4
        // indices stay put.
        Scenes.Add(go, "Level0", typeof(Button));
        Scenes.Add(go, "Marker", typeof(Animator));
        Prefabs.Hidden(go, "Notice");
        // The guide, its button and its background go on the canvas, not on the choose panel, so
        // they do not shift the panel's child indices.
        Choose.Guide = Prefabs.Hidden(canvas, "BossGuide", typeof(Animator));
        Choose.Bt = Prefabs.Hidden(canvas, "GuideBt", typeof(Button));
        Choose.BG = Prefabs.Hidden(canvas, "GuideBG", typeof(Image));
        // The boss panel's children are Stars 0, Time 1 and Pause 2. Menu is Pause's child 1,
        // which the pause test checks.
        GameObject panel = Prefabs.Hidden(canvas, "BossPanel", typeof(BossPanel));
        Scenes.Add(panel, "Stars");
        Scenes.Add(panel, "Time");
        GameObject pause = Scenes.Add(panel, "Pause");
        Scenes.Add(pause, "PauseBt", typeof(Button));
        Prefabs.Hidden(pause, "Menu", typeof(Animator));
        Choose.Panel = panel;
        Choose.Role = new GameObject[9];
        for (int i = 0; i < 9; i++)
        {
            Choose.Role[i] = Prefabs.Hidden(go, "Role" + i);
        }
    }

    /// <summary>
    /// A normal ball moves at speed 0.02, has an empty ChildBall array and gets its own Burst
    /// effect object.
    /// </summary>
    private static NormalBall Normal(string name)
    {
        NormalBall ball = Prefab<NormalBall>(name, "blackball", typeof(Collider2D), typeof(Animator));
        ball.speed = 0.02f;
        ball.ChildBall = new GameObject[0];
        ball.effects = Prefabs.Make("Burst", "Untagged");
        return ball;
    }

    /// <summary>
    /// A splitting ball gets two transform pairs, A1/B1 and A2/B2, and two SpreateChild children
    /// tagged blackball. Both parent and children use Muilt, and the children carry empty ChildBall
    /// arrays of their own.
    /// </summary>
    private static SperateBalll Sperate(string name)
    {
        SperateBalll ball = Prefab<SperateBalll>(name, "blackball", typeof(Collider2D));
        ball.speed = 0.02f;
        ball.Ballfunc = BossModeBall.BallFunction.Muilt;
        ball.Game_Trans1 = new List<Transform> { Scenes.Add(ball.gameObject, "A1").transform, Scenes.Add(ball.gameObject, "B1").transform };
        ball.Game_Trans2 = new List<Transform> { Scenes.Add(ball.gameObject, "A2").transform, Scenes.Add(ball.gameObject, "B2").transform };
        ball.ChildBall = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            SpreateChild child = Scenes.Add(ball.gameObject, "Child" + i, typeof(SpreateChild), typeof(Collider2D)).GetComponent<SpreateChild>();
            child.tag = "blackball";
            child.ChildBall = new GameObject[0];
            child.Ballfunc = BossModeBall.BallFunction.Muilt;
            ball.ChildBall[i] = child.gameObject;
        }
        return ball;
    }

    /// <summary>
    /// The boss holds its projectile prefabs: two winds tagged wind and wind1 at speed 0.02, a
    /// bounce ball and a bullet (both with Rigidbody2D), and a laser. The chained assignment gives
    /// both winds the same empty array instance.
    /// </summary>
    private static GameObject BossPrefab()
    {
        Boss boss = Prefab<Boss>("Boss", "Untagged", typeof(Animator));
        boss.wind = Prefab<BossModeBall>("Wind", "wind", typeof(Collider2D), typeof(Animator));
        boss.wind0 = Prefab<BossModeBall>("Wind0", "wind1", typeof(Collider2D), typeof(Animator));
        boss.wind.speed = boss.wind0.speed = 0.02f;
        boss.wind.ChildBall = boss.wind0.ChildBall = new GameObject[0];
        boss.Bounc = Prefab<BouncinessBall>("Bounce", "bounc", typeof(Rigidbody2D), typeof(Animator), typeof(Collider2D));
        boss.Bounc.effects = Prefabs.Make("BounceBurst", "Untagged");
        boss.Bullet = Prefab<BossBullet>("BossBullet", "blackball", typeof(Rigidbody2D), typeof(Collider2D));
        boss.Bullet.ChildBall = new GameObject[0];
        boss.Laser = Laser();
        return boss.gameObject;
    }

    /// <summary>
    /// Every call makes a separate laser with its own Spark child as its effect. The boss and the
    /// gun each get one.
    /// </summary>
    private static BossLaser Laser()
    {
        BossLaser laser = Prefab<BossLaser>("Laser", "Laser", typeof(LineRenderer), typeof(Collider2D));
        laser.effect = Scenes.Add(laser.gameObject, "Spark");
        return laser;
    }

    // The final boss: a body with a gun, four arms with their hands, the targets they reach for, and the win dot.
    private void FinalStage(GameObject reevoo)
    {
        // One GunBullet prefab is shared by the gun and all four arms, and one splitting prefab is
        // shared by the arms.
        GunBullet shot = Prefab<GunBullet>("GunBullet", "blackball", typeof(Collider2D));
        shot.speed = 0.03f;
        shot.ChildBall = new GameObject[0];
        SperateBalll split = Sperate("ArmSplit");
        GameObject body = Scenes.Add(Final, "Body", typeof(BossBody), typeof(Animator));
        Body = body.GetComponent<BossBody>();
        GameObject gun = Scenes.Add(body, "Gun", typeof(BossGun), typeof(Animator));
        Gun = gun.GetComponent<BossGun>();
        Gun.b = shot;
        Gun.Laser = Laser();
        // The gun's children are Part0 to Part2 at its origin, then Muzzle as child 3 half a unit
        // below, then Part4.
        for (int i = 0; i < 4; i++)
        {
            Scenes.Add(gun, i == 3 ? "Muzzle" : "Part" + i).transform.localPosition = new Vector3(0, i == 3 ? -0.5f : 0, 0);
        }
        Scenes.Add(gun, "Part4");
        GameObject end = Prefabs.Hidden(Final, "End", typeof(BossEnd));
        GameObject[] hands = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            // i % 2 picks x (−4 when even, 4 when odd) and i < 2 picks y (3, else −3). That gives
            // arm0 (−4,3), arm1 (4,3), arm2 (−4,−3) and arm3 (4,−3). The IK starts at this corner,
            // and the arm test expects it back there after an attack.
            Vector3 corner = new Vector3(i % 2 == 0 ? -4 : 4, i < 2 ? 3 : -3, 0);
            GameObject arm = Scenes.Add(Final, "Arm" + i, typeof(BossArm), typeof(Animator));
            BossArm a = arm.GetComponent<BossArm>();
            a.Bone = Scenes.Add(arm, "Bone");
            a.IK = Scenes.Add(arm, "IK");
            a.IK.transform.position = corner;
            Scenes.Add(a.IK, "Anim", typeof(Animator), typeof(ArmIK)).GetComponent<ArmIK>().Arm = arm;
            a.Hand = Scenes.Add(arm, "Hand", typeof(Animator), typeof(BossHand), typeof(Collider2D));
            a.Hand.tag = "arm";
            // Each hand gets eight effect children, and only Fx7 carries the firework. The tests
            // check child 7 after the hand hits the shield.
            for (int k = 0; k < 8; k++)
            {
                GameObject fx = Prefabs.Hidden(a.Hand, "Fx" + k);
                if (k == 7)
                {
                    Scenes.Add(fx, "Firework", typeof(ArmFirework));
                }
            }
            BossHand hand = a.Hand.GetComponent<BossHand>();
            hand.Arm = arm;
            hand.End = end;
            // Only arm 0's hand is the judge. The win test relies on this: on07End from arm 1
            // leaves End hidden, while arm 0's shows it.
            hand.isjudge = i == 0;
            a.Area = Prefabs.Hidden(arm, "Area", typeof(Collider2D));
            // The area tags run "1" to "4", one above the arm index.
            a.Area.tag = (i + 1).ToString();
            a.BulletPos = Scenes.Add(arm, "BulletPos");
            a.b = shot;
            a.sb = split;
            // Time 3 + i gives 3, 4, 5 and 6. Arm 0's area is expected to show by 3.1 s.
            a.Time = 3 + i;
            // Only the even arms, 0 and 2, which sit on the left, get RotationTowards.
            a.RotationTowards = i % 2 == 0;
            Arms[i] = a;
            hands[i] = a.Hand;
        }
        for (int i = 0; i < 4; i++)
        {
            // The targets go on ReeVoo at (±1, ±1) with the same sign pattern as the arm corners.
            // Every target lists all four arms and the body, and only Target0 is deceptive.
            Targets[i] = Scenes.Add(reevoo, "Target" + i, typeof(IKPos), typeof(Collider2D)).GetComponent<IKPos>();
            Targets[i].Arm = new GameObject[4];
            for (int k = 0; k < 4; k++)
            {
                Targets[i].Arm[k] = Arms[k].gameObject;
            }
            Targets[i].Body = body;
            Targets[i].isdeceptive = i == 0;
            Targets[i].transform.position = new Vector3(i % 2 == 0 ? -1 : 1, i < 2 ? 1 : -1, 0);
        }
        // Only Final0 carries the Final component, and its onEnd is what the win test calls.
        // Final1 has just an animator.
        GameObject[] finals = { Scenes.Add(Final, "Final0", typeof(Animator), typeof(Final)), Scenes.Add(Final, "Final1", typeof(Animator)) };
        GameObject elec = Prefabs.Hidden(Final, "Elec");
        Scenes.Add(elec, "Wire", typeof(BossElec), typeof(Collider2D)).tag = "elec";
        // Child 0 of elec is the Wire added just above. The Bomb is added afterwards as child 1
        // and stored on the wire.
        elec.transform.GetChild(0).GetComponent<BossElec>().elecbomb = Prefabs.Hidden(elec, "Bomb");
        Dot = Prefabs.Hidden(Final, "Dot", typeof(FinalDot), typeof(Animator)).GetComponent<FinalDot>();
        Dot.elec = elec;
        Dot.Hand = hands;
        Dot.Arm = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            Dot.Arm[i] = Arms[i].gameObject;
        }
        Dot.Final = finals;
        Dot.body = body;
        // The dot has two timers of 4 s each.
        Dot.time = new[] { 4f, 4f };
        Dot.isjudge = true;
        // Final0 and the dot reference each other. The hand loop runs after all four arms exist,
        // so every BossHand under Final gets Final0.
        finals[0].GetComponent<Final>().dot = new[] { Dot.gameObject };
        foreach (BossHand hand in Final.GetComponentsInChildren<BossHand>())
        {
            hand.Final01 = finals[0];
        }
    }
}
