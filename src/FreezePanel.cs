/*
 * Runs a timed freeze effect. Appear sets its AudioSource volume from AudioManager and calls
 * LevelManager.FreezeCircle. OnUpdate adds frame time to a local timer and to
 * GameManager.DoubleTime. Once Timer seconds pass, 5 by default, onTimeUp resets the timer, calls
 * ResumeCircle and closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreezePanel : UIBase
{
    public float time = 0;
    public float Timer = 5f;
    public override void Init(params object[] parameters)
    {
        base.Init(parameters);
    }
    public override void OnStart()
    {
        base.OnStart();
        transform.SetAsFirstSibling();
        // Moved behind its siblings and tinted a translucent pale blue.
        gameObject.GetComponent<Image>().color = new Color(0.49411765f, 0.83137256f, 0.85882354f, 0.74509805f);
    }

    public override void OnUpdate()
    {

        base.OnUpdate();
        MonoSingleton<GameManager>.Instance().DoubleTime += Time.deltaTime;
        time += Time.deltaTime;


        if (time >= Timer)
        {


            onTimeUp();
            
        }



    }

    public override void Appear()
    {
        base.Appear();
        GetComponent<AudioSource>().volume = MonoSingleton<AudioManager>.Instance().soundVolume;
        Singleton<LevelManager>.Instance.FreezeCircle();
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

    void onTimeUp()
    {
        // Resetting the timer before closing lets the next Appear run a full five seconds.
        time = 0;
        Singleton<LevelManager>.Instance.ResumeCircle();

        DisAppear();

    }

}
