/*
 * Shows or hides a defence shape from the state of its two linked triangles and counts combo hits
 * while it is shown. onDefStatus runs on Start and whenever a triangle's state changes, reached
 * from TriangleController through SendMessage. The defence is active only when both triangles are
 * non-empty and hold different colours. While it is active, a black or time-stop ball entering its
 * trigger adds to Defence and Combo, or to BossCombo for BLACKDOUBLE, and plays the def animation.
 */
using UnityEngine;

public class DefController : MonoBehaviour
{
    [SerializeField] public GameObject[] Triangles;
    private Animator _animator;
    public GameObject Def;
    public bool isActive;

    public Sprite DefSprite;  //加入技能防守图形

    void Start()
    {
        _animator = Def.GetComponent<Animator>();
        // isActive from the Inspector is only flipped here if the triangles disagree with it.
        onDefStatus();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Only balls tagged blackball or timestop count; other colliders are ignored.
        if (collision.tag == "blackball" || collision.tag == "timestop")
        {
            if (isActive)
            {
                if (GameManager.Instance().GameStatu == GameManager.GameState.GameRunning)
                {
                    if (collision.GetComponent<Ball>().Ballfunc != Ball.BallFunction.BLACKDOUBLE)
                    {
                        GameManager.Instance().Defence++;
                        GameManager.Instance().Combo++;
                    }
                    else
                    {
                        GameManager.Instance().BossCombo++;
                    }
                    // GamePanel is found by name on each hit that is not BLACKDOUBLE while Combo
                    // is nonzero.
                    if (GameManager.Instance().Combo != 0 && collision.GetComponent<Ball>().Ballfunc != Ball.BallFunction.BLACKDOUBLE)
                    {
                        GameObject.Find("GamePanel").GetComponent<GamePanel>().ComboX();
                    }
                }

                _animator.SetTrigger("def");
            }
        }
    }

    //状态
    private void onDefStatus()
    {
        //0为空，1为半，2为满
        TriangleController tri1 = Triangles[0].GetComponent<TriangleController>();
        TriangleController tri2 = Triangles[1].GetComponent<TriangleController>();
        //判断满还是没满
        if (tri1.Statu == TriangleController.StatusEffect.Empty || tri2.Statu == TriangleController.StatusEffect.Empty || tri1.ColorStatu == tri2.ColorStatu)
        {
            // born and die fire only when isActive changes, so repeated calls with the same result
            // do not restart animations.
            if (isActive)
            {
                _animator.SetTrigger("die");
                isActive = false;
            }
        }
        else
        {
            if (!isActive)
            {
                _animator.SetTrigger("born");
                isActive = true;
            }
        }
    }

    private void OnDisable()
    {
        // On disable, the Def sprite and a partly transparent white tint are restored.
        Def.GetComponent<SpriteRenderer>().sprite = DefSprite;
        Def.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.7058824f);
    }
}
