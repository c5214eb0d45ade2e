/*
 * A bonus ball that doubles the shared score multiplier when it reaches the circle. It moves
 * through the base Ball logic at the level's ball speed. Once it arrives at its current target, it
 * retargets to the Circle object. On touching a "circle"-tagged collider, it refreshes or opens
 * the DoublePanel before raising GameManager.Multiple.
 */
using UnityEngine;
using UnityEngine.UI;
public class DoubleScore : Ball
{
    protected override void OnEnable()
    {
        base.OnEnable();
        Ballfunc = BallFunction.DOUBLE;

        speed = Singleton<LevelManager>.Instance.BallSpeed;
    }
    protected override void FixedUpdate()
    {
        base.FixedUpdate();
        // Once the ball sits exactly on its current target, it heads for the Circle object
        // instead.
        if (tran.position == towards)
        {
            towards = GameObject.Find("Circle").transform.position;
        }
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "circle")
        {
            OnDoubleSocre();
        }
    }
    private void OnDoubleSocre()
    {
        DoublePanel double_panel = Singleton<UIManager>.Instance.GetUI<DoublePanel>();
        // If the panel is already showing, its bar and timers are reset to full and its animations
        // replayed, instead of calling Appear.
        if (double_panel.isActiveAndEnabled)
        {
            double_panel.Bar.fillAmount = 1;
            double_panel.time = 0;
            double_panel.Bartime = 0;
            double_panel.tip.GetComponent<Animation>().Play();
            double_panel.GetComponentInChildren<Animator>().SetTrigger("reset");
        }
        else
        {
            double_panel.Appear();
        }
        // Multiple climbs 1, 2, 4, 8 and stops there. The tint is chosen from the value before
        // doubling. At 8, only the panel refresh above happens.
        if (GameManager.Instance().Multiple < 8)
        {
            if (GameManager.Instance().Multiple == 1)
            {
                double_panel.GetComponent<Image>().color = new Color(0.74509803921f, 0.12549019607f, 0.86274509803f, 0.58823529411f);
            }
            else if (GameManager.Instance().Multiple == 2)
            {
                double_panel.GetComponent<Image>().color = new Color(0.87843137254f, 0.10980392156f, 0.89411764705f, 0.70588235294f);
            }
            else
            {
                double_panel.GetComponent<Image>().color = new Color(0.91764705882f, 0, 0.66666666666f, 0.74509803921f);
            }
            GameManager.Instance().Multiple *= 2;
            double_panel.GetComponentInChildren<Text>().text = GameManager.Instance().Multiple + " x";
        }

    }
    protected override void OnDisable()
    {
        base.OnDisable();
    }
}
