/*
 * Overlay panel driven by UIBase. OnStart moves it to the first sibling so it draws behind the
 * other children of its parent, and tints its Image translucent green. Each Appear copies
 * AudioManager's current sound volume to its AudioSource.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ClockPanel : UIBase
{
    public override void Init(params object[] parameters)
    {
        base.Init(parameters);
    }
    public override void OnStart()
    {
        base.OnStart();
        transform.SetAsFirstSibling();
        gameObject.GetComponent<Image>().color = new Color(0.15686275f, 0.91764706f, 0.27450982f, 0.39215687f);
    }
    public override void Appear()
    {
        base.Appear();
        GetComponent<AudioSource>().volume = MonoSingleton<AudioManager>.Instance().soundVolume;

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
}
