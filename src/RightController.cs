/*
 * Toggles the ReeVoo animator between close and open on each onClick call, tracking the state in
 * currentVector; the drag handlers do nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class RightController : MonoBehaviour,IBeginDragHandler, IDragHandler, IEndDragHandler
{
    private Vector2 touchFirst = Vector2.zero;
    private Vector2 touchSecond = Vector2.zero;

    private Animator _animator;
    public Transform tran1;
    public Transform tran2;

    enum slideVector
    {
        /// <summary>
        /// nullVector is never assigned here; only open and close alternate.
        /// </summary>
        nullVector,
        open,
        close
    };

    /// <summary>
    /// Starts at open, so the first click fires close.
    /// </summary>
    private slideVector currentVector = slideVector.open;

    // Start is called before the first frame update
    private void Start()
    {
        // Calls Instance on the TimeCenter singleton and discards the result.
        MonoSingleton<TimeCenter>.Instance();
        _animator = GameObject.Find("ReeVoo").GetComponent<Animator>();
    }

    public void onClick()
    {
        if(currentVector == slideVector.open)
        {
            currentVector = slideVector.close;
            _animator.SetTrigger("close");
        }
        else
        {
            currentVector = slideVector.open;
            _animator.SetTrigger("open");
        }
    }

    public void OnBeginDrag(PointerEventData data)
    {
    }

    public void OnDrag(PointerEventData data)
    {
    }

    public void OnEndDrag(PointerEventData data)
    {

    }
}
