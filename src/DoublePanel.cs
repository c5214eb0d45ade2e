/*
 * Times a score-multiplier bonus. While shown, OnUpdate adds frame time to GameManager.DoubleTime
 * and to two local timers, and drains Bar by one eighth each second. After Timer seconds, 8 by
 * default, onTimeUp sets Multiple back to 1, refills the bar and closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class DoublePanel : UIBase {
    public Image Bar;
    public GameObject tip;
    public float time = 0;
    public float Timer = 8f;
    public float Bartime = 0;
    public override void Init(params object[] parameters)
    {
        base.Init(parameters);
    }
    public override void OnStart()
    {
        base.OnStart();
        // Moving to the first sibling draws the panel behind the other children of its parent.
        transform.SetAsFirstSibling();
    }

    public override void OnUpdate()
    {

        base.OnUpdate();
        MonoSingleton<GameManager>.Instance().DoubleTime += Time.deltaTime;
        time += Time.deltaTime;
        Bartime += Time.deltaTime;

        // With the default Timer of 8, eight steps of 0.125 empty the bar by timeout. Setting
        // Bartime to 0 drops any overshoot, so each drain can land slightly past a whole second.
        if(Bartime >= 1f)
        {
            Bar.fillAmount -= 0.125f;
            Bartime = 0f;
        }

        if (time >= Timer)
        {


            onTimeUp();
            
        }



    }

    public override void Appear()
    {
        base.Appear();
        tip.GetComponent<Animation>().Play();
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
        // Clearing both timers lets the next showing run a full period from a full bar.
        time = 0;
        Bartime = 0;
        MonoSingleton<GameManager>.Instance().Multiple = 1;
        Bar.fillAmount = 1;
        DisAppear();

    }
   
}
