using UnityEngine;

/// <summary>
/// Boss bullet; it adds nothing to BossModeBall's movement.
/// </summary>
public class GunBullet : BossModeBall
{
   

    // Start is called before the first frame update
     void Start()
    {
       
    }
    protected override void FixedUpdate()
    {
        base.FixedUpdate();
    }
}
