using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

/// <summary>
/// Changes scenes after a fade; it outlives the load it starts.
/// </summary>
public class FadeManager : MonoSingleton<FadeManager>
{
	private bool isFading;

	public bool IsFading
	{
		get { return isFading; }
	}

	void Awake ()
	{
		DontDestroyOnLoad(gameObject);
	}

	public void LoadLevel(string scene, float time)
	{
		if (isFading)
			return;

		StartCoroutine(fade(scene, time));
	}

	private IEnumerator fade(string scene, float time)
	{
		isFading = true;
		yield return new WaitForSeconds(time * 0.5f);
		SceneManager.LoadScene(scene);
		yield return new WaitForSeconds(time * 0.5f);
		isFading = false;
	}
}
