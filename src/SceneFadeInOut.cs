using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// While sceneStarting, the panel fades toward clear. Once it is nearly clear, it is cleared and
/// closed, and sceneStarting goes false. GateScript turns the panel black and sets sceneStarting.
/// </summary>
public class SceneFadeInOut : MonoBehaviour {

	public float fadeSpeed = 1.5f;
	public bool sceneStarting;
	public GameObject panel;

	void Update () {
		if(sceneStarting)
		{
			Image image = panel.GetComponent<Image>();
			image.color = Color.Lerp(image.color, Color.clear, fadeSpeed * Time.deltaTime);
			if(image.color.a <= 0.05f)
			{
				image.color = Color.clear;
				panel.SetActive(false);
				sceneStarting = false;
			}
		}
	}
}
