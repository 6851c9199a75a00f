/*
 * Fades the screen to black, loads a scene and fades back in, using a black Image child that Awake
 * builds under a manager kept across loads. LoadLevel only starts the Fade coroutine. Fade raises
 * alpha from 0 toward 1 over interval seconds, loads the scene, waits one frame, then lowers alpha
 * back to 0.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Changes the screen behind a full-screen black image that stays with the manager across loads.
/// </summary>
public class FadeManager : SingletonMonoBehaviour<FadeManager>
{
	private Image image_fade;

	void Awake()
	{
		if (this != Instance)
		{
			Destroy(this);
			return;
		}

		DontDestroyOnLoad(this.gameObject);

		GameObject fade = new GameObject("ImageFade");
		fade.transform.SetParent(transform, false);
		fade.GetComponent<RectTransform>().sizeDelta = new Vector2(1080, Screen.height);
		image_fade = fade.GetComponent<Image>();
		image_fade.color = new Color(0, 0, 0, 0);
	}

	//暗くしてから読み込み、明るくする
	public void LoadLevel(string scene, float interval)
	{
		StartCoroutine(Fade(scene, interval));
	}

	IEnumerator Fade(string scene, float interval)
	{
		image_fade.transform.SetAsLastSibling();

		for (float time = 0f; time < interval; time += Time.deltaTime)
		{
			image_fade.color = new Color(0, 0, 0, time / interval);
			yield return null;
		}
		// The loop stops short of interval, so full black is set here: with interval 1 and frames
		// of 0.25, alpha runs 0, 0.25, 0.5, 0.75, then 1.
		image_fade.color = new Color(0, 0, 0, 1);

		Application.LoadLevel(scene);
		yield return null;

		for (float time = 0f; time < interval; time += Time.deltaTime)
		{
			image_fade.color = new Color(0, 0, 0, 1 - time / interval);
			yield return null;
		}
		image_fade.color = new Color(0, 0, 0, 0);
	}
}
