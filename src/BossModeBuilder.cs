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
            // flag marks a remix spawn, a tiny bump over the prefab's speed; a pooled ball is set
            // back to that speed either way.
            a.speed = ball[index].speed + 0.001f;
        }
        else
        {
            ball[index].Spawn(transform.position).speed = ball[index].speed;
        }
        
    }
}
