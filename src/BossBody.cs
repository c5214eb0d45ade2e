/*
 * Repositions the boss body from time to time. A Timer, first set to 10 to 12 seconds, starts a
 * coroutine that waits while Counter is not 0. It then triggers the body's animation and rearms
 * the timer from BodyGunTime. onChange alternates the body between horizontal at the origin and
 * vertical at x = ±3.92; at level 3 and above it only flips the body by 180 degrees.
 */
using System;
using System.Collections;
using UnityEngine;


    public class BossBody : MonoBehaviour
    {
    /// <summary>
    /// Vy[n] and Ry[n] pair up: n = 0 turns the body 90 degrees and moves it to x = -3.92, n = 1
    /// turns it 270 and moves it to x = 3.92.
    /// </summary>
    Vector3[] Vy = { new Vector3(-3.92f, 0, 0), new Vector3(3.92f, 0, 0) };
    int[] Ry = { 90, 270 };
    public bool ishorizontal = true;
    private Timer timer;
    public int Counter ;
    void OnEnable()
    {
        MonoSingleton<TimeCenter>.Instance();
        Counter = 0;
        timer =new Timer(UnityEngine.Random.Range(10f, 12f));

        timer.OnEnd = onTimerEnd;
        timer.Start();
    }

    public void onTimerEnd()
    {
        StartCoroutine(ChangePostion());
    }
    IEnumerator ChangePostion()
    {
        // Counter is checked every 0.5 seconds, so the change waits until it drops to 0.
        while (Counter !=0)
        {
            yield return new WaitForSeconds(0.5f);
        }
        GetComponent<Animator>().SetTrigger("1");
        timer.Reset(UnityEngine.Random.Range(Singleton<LevelManager>.Instance.BodyGunTime, Singleton<LevelManager>.Instance.BodyGunTime + 2f));
        timer.Start();
        // Stops this coroutine, along with any others on the component, once the timer is rearmed.
        StopAllCoroutines();
        yield return 0;
    }
    public void onChange()
    {
        if (ishorizontal)
        {
            if (Singleton<LevelManager>.Instance.Level < 3)
            {
                int n = UnityEngine.Random.Range(0, 2);
                // This reads the quaternion's z component, which is 0 when there is no rotation
                // about z; the turn direction depends on whether the body is already rotated.
                if (transform.rotation.z == 0)
                {
                    transform.RotateAround(transform.position, new Vector3(0, 0, 1), Ry[n]);
                }
                else
                {
                    transform.RotateAround(transform.position, new Vector3(0, 0, -1), Ry[n]);
                }
                transform.position = Vy[n];

                ishorizontal = false;
            }
            else
            {
                
                    // At level 3 and above the body stays horizontal and only turns end for end.
                    transform.RotateAround(transform.position, new Vector3(0, 0, 1), 180);
                
                
            }

        }
        else
        {
            transform.position = Vector3.zero;
            // Back at the origin the vertical body turns 90 degrees one way or the other with
            // equal odds.
            float r = UnityEngine.Random.Range(0f, 1f);
            if (r < 0.5f)
            {
                transform.RotateAround(transform.position, new Vector3(0, 0, 1), 90);
            }
            else
            {
                transform.RotateAround(transform.position, new Vector3(0, 0, 1), -90);
            }
            ishorizontal = true;
        }


    }
    private void OnDisable()
    {
        timer.Cancel();
        timer = null;
    }
}
