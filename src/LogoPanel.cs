/*
 * Spins the logo and loads the menu after two seconds; the per-frame rotation grows with elapsed
 * time, so the spin speeds up.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LogoPanel : BasePanel {
	public Image _logoImage;
	
	void Start () {
		StartCoroutine ("Logo");
	}

	IEnumerator Logo() {
		yield return new WaitForSeconds(2f);
		MonoSingleton<FadeManager>.instance.LoadLevel ("Menu", 1);
	}

	void Update () {
		_logoImage.transform.Rotate(Vector3.forward * Time.time);
	}
}
