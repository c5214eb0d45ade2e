/*
 * Switches straight to the scene named StartScene as soon as this component starts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour
{

	private void Start()
	{
		SceneManager.LoadScene("StartScene");
	}

	private void Update()
	{
	}

}
