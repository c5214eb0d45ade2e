/*
 * Moves this object in a circle of radius 0.4 around its start position while in the right or left
 * state, and moves it back to the world origin when idle. Time spent circling is counted, and
 * after 8 seconds the state falls back to idle. A separate 0.5 second Timer drives an automatic
 * sequence. It presses the RightController eight times while the controller's CanvasGroup ignores
 * raycasts, then restores input.
 */
using UnityEngine;


	public class Ban : MonoBehaviour
	{
	public enum Statu{
		idle,left,right
	}
	public Statu Banstatu;
	public GameObject Controller;
	private float radian;
	private Vector3 oldPos;
	private float timer;
	private int counter;
	private Timer autotimer;
	private bool flag;
	// Use this for initialization
	void Start () {		
		flag = true;
		timer = 0f;
		autotimer = new Timer(0.5f);
		counter = 0;
		Banstatu = Statu.idle;
		// Captured once, so every circle is centred on the start position, not on where the object
		// is now.
		oldPos = transform.position;
		autotimer.OnEnd += autoTimerEnd;

	}
	private float perRadian = 0.05f;
	private float radius = 0.4f;
	// Update is called once per frame
	void Update () {
		// radian grows by 0.05 each frame and is never reset, so a new circle resumes from the
		// last angle; here x takes the cosine and y the sine.
		if(Banstatu == Statu.right)
		{
			timer += Time.deltaTime;
			radian += perRadian;
			float dy = Mathf.Cos(radian) * radius;
			float dx = Mathf.Sin(radian) * radius;
			transform.position = oldPos + new Vector3(dy, dx,0);
			
		}
		// Same circle with sine and cosine swapped between x and y, so the object travels it in
		// the opposite direction.
		if (Banstatu == Statu.left)
		{
			timer += Time.deltaTime;
			radian += perRadian;
			float dy = Mathf.Cos(radian) * radius;
			float dx = Mathf.Sin(radian) * radius;
			transform.position = oldPos + new Vector3(dx, dy, 0);

		}
		// Moves at most 1 unit per frame toward the origin, lands on it exactly and then stops.
		if (Banstatu == Statu.idle&&transform.position!=Vector3.zero)
		{
			transform.position = Vector3.MoveTowards(transform.position, Vector3.zero, 1f);
		}
		// timer only grows in the left and right states, so this ends a circling spell after 8
		// seconds of it.
		if (timer > 8f)
		{
			Banstatu = Statu.idle;
			timer = 0;
		}
	}

	private void autoChangeDef()
	{
		Debug.Log("auoChange");
		// flag keeps a second call from restarting the sequence until autoTimerEnd has finished
		// it.
		if (flag)
		{
			flag = false;
			// With counter 8 the timer ends nine times: eight clicks about 0.5 seconds apart, then
			// a final end that restores input.
			counter = 8;
			Controller.GetComponent<CanvasGroup>().blocksRaycasts = false;
			transform.GetChild(9).GetChild(0).GetComponentInChildren<Animator>().SetTrigger("start");
			transform.GetChild(9).GetChild(1).GetComponentInChildren<Animator>().SetTrigger("start");
			autotimer.Start();
			
		}
	}
	private void autoTimerEnd()
	{
		// Each pass clicks once, rearms the 0.5 second timer and counts down from 8 to 0.
		if(counter > 0)
		{		
			Controller.GetComponent<RightController>().onClick();
			autotimer.Reset(0.5f);
			autotimer.Start();
			counter--;
		}
		else
		{
			flag = true;
			Controller.GetComponent<CanvasGroup>().blocksRaycasts = true;
		}
	}
	private void Rightstatu()
	{
		Banstatu = Statu.right;
	}
	private void Leftstatu()
	{
		Banstatu = Statu.left;
	}
	public void OnDestroy()
	{
		autotimer.Cancel();
		autotimer = null;
	}
}
