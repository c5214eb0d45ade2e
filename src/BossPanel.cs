/*
 * Pauses and resumes a boss run. onPause sets Time.timeScale to 0 and swaps child 2's first child
 * for its second, whose animator Start sets to unscaled time so it still animates while paused.
 * onContinue reverses both.
 */
using UnityEngine;


public class BossPanel : MonoBehaviour {

    public void Start()
    {
         transform.GetChild(2).GetChild(1).GetComponent<Animator>().updateMode = AnimatorUpdateMode.UnscaledTime;
    }

    public void onPause()
    {
        MonoSingleton<AudioManager>.Instance().PlaySound(29);
        Time.timeScale = 0;

        transform.GetChild(2).GetChild(0).gameObject.SetActive(false);
        transform.GetChild(2).GetChild(1).gameObject.SetActive(true);


    }
    public void onContinue()
    {

        MonoSingleton<AudioManager>.Instance().PlaySound(29);
        Time.timeScale = 1;

        transform.GetChild(2).GetChild(1).gameObject.SetActive(false);
        transform.GetChild(2).GetChild(0).gameObject.SetActive(true);




    }



}
