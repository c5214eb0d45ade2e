using UnityEngine;

public class testF : MonoBehaviour
{
    // Start is called before the first frame update
    private void Start()
    {
        
    }

    // Update is called once per frame
    private void Update()
    {
        // The force grows linearly with distance. At (3,4) it is 25000.
        GetComponent<Rigidbody2D>().AddForce(new Vector2(-transform.position.x, -transform.position.y) * 5000);
    }
}
