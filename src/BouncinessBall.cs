using UnityEngine;
using UnityEngine.UI;

public class BouncinessBall : MonoBehaviour
{
    public GameObject effects;
    // Start is called before the first frame update
    private void Start()
    {
        
    }

    // FixedUpdate is called once per physics step
    private void FixedUpdate()
    {
        // Pulls toward the origin. The vector (-x,-y) already has length d, and multiplying by d
        // again gives a force of d²·1.2. At (3,4), d=5, so the force is 30. It is reapplied every
        // physics step.
        GetComponent<Rigidbody2D>().AddForce(new Vector2(-transform.position.x,-transform.position.y) * Vector3.Distance(Vector3.zero, transform.position) * 1.2f);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == "blackball" || collision.tag == "timestop")
        {
            collision.GetComponent<BossModeBall>().Bomb(0.5f);//具有pow参数爆炸粒子
        }

        if(collision.tag == "smoke")
        {
            collision.GetComponent<BossModeBall>().Bomb(8f);
        }

        if (collision.gameObject.tag == "circle")
        {
            gameObject.Recycle();
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.tag == "bounc")
        {
            // The effect is destroyed after 0.5 s. Both balls are recycled, so both leave play at
            // once.
            GameObject effect = Instantiate(effects, transform.position, transform.rotation);
            Destroy(effect, 0.5f);
            gameObject.Recycle();
            collision.gameObject.Recycle();
        }

        if(collision.gameObject.tag == "Defences")
        {
            GetComponent<Animator>().SetTrigger("bounc");

        }

        if (collision.gameObject.tag == "circle")
        {
            GameObject effect = Instantiate(effects, transform.position, transform.rotation);
            Destroy(effect, 0.5f);
            gameObject.Recycle();
        }
    }

}
