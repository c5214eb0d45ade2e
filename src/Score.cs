/*
 * Each frame moves the object 0.015 units farther from the world origin along the line through its
 * position.
 */
using UnityEngine;
using UnityEngine.UI;

public class Score : MonoBehaviour
{
    void Update()
    {
        transform.position = Vector2.MoveTowards(transform.position, transform.position*10f, 0.015f);
    }
}
