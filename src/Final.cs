/*
 * The onEnd animation event switches on every object in the dot array.
 */
using UnityEngine;

public class Final : MonoBehaviour
{
    public GameObject[] dot;
 
    private void onEnd()
    {
        for (int i = 0; i < dot.Length;i++)
        {
            dot[i].SetActive(true);
        }
    }
}
