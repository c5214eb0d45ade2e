using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 9 to 16: the classic game.</summary>
public class ClassicTests : ClassicGame
{
    [Fact]
    public void PressingAHalfTurnsTheRingFasterUntilTiredAndItCoastsAfterRelease()
    {
        StartGame();
        Transform ring = Scene.ReeVoo.transform;
        Animator cat = Scene.Panel.Role[0].GetComponentInChildren<Animator>();
        Scene.Touch.OnPointerDown(new PointerEventData { position = new Vector2(1000, 300), pointerId = 1 });
        Assert.True(cat.GetBool("right"));
        Engine.Frame();
        float first = -Angle(ring);
        Engine.Run(0.4f);
        float turned = -Angle(ring);
        Assert.True(turned > 20 * first, "the turn accelerates clockwise");
        Assert.True(Scene.Touch.LeftBar.fillAmount > 0.5f);
        // Past a full turn at top speed the hold tires and the ring slows to a stop.
        Engine.Run(10f);
        float stopped = Angle(ring);
        Engine.Run(0.2f);
        Assert.Equal(stopped, Angle(ring), 3);

        Scene.Touch.OnPointerUp(new PointerEventData { position = new Vector2(1000, 300), pointerId = 1 });
        Assert.True(cat.GetBool("idle"));
        Scene.Touch.OnPointerDown(new PointerEventData { position = new Vector2(100, 300), pointerId = 2 });
        Engine.Run(0.2f);
        Assert.True(Angle(ring) > stopped, "the left half turns it back");
        Scene.Touch.OnPointerUp(new PointerEventData { position = new Vector2(100, 300), pointerId = 2 });
        float released = Angle(ring);
        Engine.Run(0.5f);
        float coasted = Angle(ring);
        Engine.Run(0.5f);
        Assert.True(coasted != released && coasted == Angle(ring), "it coasts briefly after release");

        GameController drag = Scene.Touch.GetComponent<GameController>();
        drag.OnBeginDrag(new PointerEventData { position = new Vector2(500, 400) });
        drag.OnDrag(new PointerEventData { position = new Vector2(505, 300) });
        Assert.Equal(coasted - 2.5f, Angle(ring), 3);
        drag.OnEndDrag(new PointerEventData());

        RightController right = GameObject.Find("RightTouch").GetComponent<RightController>();
        right.onClick();
        Assert.True(Scene.ReeVoo.GetComponent<Animator>().GetBool("close"));
        right.onClick();
        Assert.True(Scene.ReeVoo.GetComponent<Animator>().GetBool("open"));
    }
}
