using UnityEngine;

public class Claw : MonoBehaviour
{
    private Vector3 towards;
    // Start is called before the first frame update
    private void Start()
    {
        // Aims at the point mirrored through the origin, ten times as far out. At (1,2) the target
        // is (-10,-20), so the claw crosses the centre and keeps going.
        towards = (Vector3.zero - transform.position) * 10;
    }

    // Update is called once per frame
    private void Update()
    {
        transform.position = Vector2.MoveTowards(transform.position, towards, 0.08f);
    }
}
