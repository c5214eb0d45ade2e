/*
 * Turns vertical drags into turns of the object named ReeVoo, 2.5 degrees per drag event, and sets
 * matching left, right or idle bools on the emoji animator; both objects are looked up once at
 * start.
 */
using UnityEngine.EventSystems;
using UnityEngine;

public class GameController : MonoBehaviour,IBeginDragHandler,IDragHandler,IEndDragHandler
{
    private Vector2 touchFirst = Vector2.zero;
    private Vector2 touchSecond = Vector2.zero;

    private Animator _animator;

    private Transform tran;
    // Start is called before the first frame update
    private void Start()
    {
        MonoSingleton<TimeCenter>.Instance();

        tran = GameObject.Find("ReeVoo").transform;

        _animator = GameObject.Find("emoji").GetComponent<Animator>();
    }

    public void OnBeginDrag(PointerEventData data)
    {
        touchFirst = data.position;
    }

    public void OnDrag(PointerEventData data)
    {
        touchSecond = data.position;
        // Difference from the previous event's point: a pointer going from y=300 to y=290 gives
        // y=10, a downward move, which takes the left branch.
        Vector2 touchVector = touchFirst - touchSecond;
        float x = touchVector.x;
        float y = touchVector.y;
        if (Mathf.Abs(x) < 20 && Mathf.Abs(y) > 1)
        {
            if (y > 0)
            {
                _animator.SetBool("idle", false);
                _animator.SetBool("right", false);
                _animator.SetBool("left", true);
                tran.RotateAround(tran.position, Vector3.back, 2.5f);
            }
            else if (y < 0)
            {
                _animator.SetBool("idle", false);
                _animator.SetBool("left", false);
                _animator.SetBool("right", true);
                tran.RotateAround(tran.position, Vector3.forward, 2.5f);
            }
        }

        // Keeping the latest point makes each event measure only the step since the last one, so
        // every qualifying event turns by a fixed 2.5 degrees.
        touchFirst = touchSecond;
    }

    public void OnEndDrag(PointerEventData data)
    {
        _animator.SetBool("right", false);
        _animator.SetBool("left", false);
        _animator.SetBool("idle", true);
    }
}
