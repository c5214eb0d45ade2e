/*
 * Each time it is enabled it plays one of four random eye animations, then 2.2 seconds later
 * spawns a DoubleBall here if the game is running.
 */
using UnityEngine;

public class Eye : MonoBehaviour
{
    public GameObject DoubleBall;
    private string[] eye = { "eye1", "eye2", "eye3", "eye4" };
    void OnEnable()
    {
        // Random.Range with int arguments excludes 4, so the index stays within the four triggers.
        GetComponent<Animator>().SetTrigger(eye[Random.Range(0,4)]);
        Invoke("Event", 2.2f);
    }

    private void Event()
    {
        if (GameManager.Instance().GameStatu == GameManager.GameState.GameRunning)
        {
            GameObject go = Instantiate(DoubleBall, this.transform.position,this.transform.rotation);
            GameManager.Instance().BallList.Add(go.GetComponent<DoubleBall>().Ball[0]);
            GameManager.Instance().BallList.Add(go.GetComponent<DoubleBall>().Ball[1]);
        }
        // Recycled even when no ball was spawned.
        gameObject.Recycle();
    }

}
