/*
 * Base for boss projectiles that fly straight at the ReeVoo object's position and are recycled on
 * arrival. Bomb plays the hit effect and the sound chosen by Ballfunc, then removes the ball.
 */
using UnityEngine;

    public class BossModeBall : MonoBehaviour
    {
    public enum BallFunction
    {
        Normal,
        Muilt
    }
    public GameObject effects;
    public float speed;
    public Vector3 towards;
    public GameObject[] ChildBall;
    public BallFunction Ballfunc;



        protected virtual void OnEnable()
        {
        // Target taken once at enable time, so a ball heads for where ReeVoo was when it appeared.
        towards = GameObject.Find("ReeVoo").transform.position;
        for (int i = 0; i < ChildBall.Length; i++)
        {

            // Child balls hidden by an earlier Bomb are shown again each time the ball is enabled.
            ChildBall[i].SetActive(true);
        }
    }
    protected virtual void FixedUpdate()
        {
        transform.position = Vector2.MoveTowards(transform.position, towards, speed);
        // Exact equality works because MoveTowards lands on the target once it is within one step.
        if (transform.position == towards)
            {
                gameObject.Recycle();
            }
        }
    public void Bomb( float time)
    {
        if (effects !=null)
        {
            GameObject bom = Instantiate(effects, transform.position, transform.rotation);
            Destroy(bom, time);
        }
        if(Ballfunc == BallFunction.Normal)
        {
            MonoSingleton<AudioManager>.Instance().PlaySound((int)GameGlobalVariable.SoundEffect.enemyBomb);
        }
        if(Ballfunc == BallFunction.Muilt)
        {
            MonoSingleton<AudioManager>.Instance().PlaySound((int)GameGlobalVariable.SoundEffect.volatilization);
        }
        
        // A parented ball is only deactivated; SperateBalll recycles itself once both its children
        // are inactive.
        if(gameObject.transform.parent != null)
        {
            gameObject.SetActive(false);
        }
        else
        {
            gameObject.Recycle();
        }
        
        
    }
   private void Update()
    {
        
    }
}
