using UnityEngine;

/// <summary>
/// Spawn point; ball holds the prefabs chosen by index.
/// </summary>
public class BossModeBuilder : MonoBehaviour
{
 
    [SerializeField]
    public  BossModeBall[] ball;

    // Start is called before the first frame update
    void Start()
    {
       
    }

    public  void CreateBall(int index, bool flag)
    {
        if (flag)
        {
            BossModeBall a = ball[index].Spawn(transform.position);
            // flag marks a remix spawn, which adds a tiny speed bump.
            a.speed += 0.001f;
        }
        else
        {
            ball[index].Spawn(transform.position);
        }
        
    }
}
