/*
 * Mirrors GameScript.playerHP on a slider on the same GameObject. The fill turns green at half or
 * more, yellow above a quarter, and red at a quarter or less, when the critical audio object is
 * also switched on.
 */
using UnityEngine;
using UnityEngine.UI;

public class HPSliderScript : MonoBehaviour {
	
	public GameObject criticalAudio;
	void Start ()
	{
		// The maximum is read once from playerStartHp; later changes to it are not picked up.
		_sliderHP.maxValue = GetComponent<GameScript>().playerStartHp;
	}
	
	public Slider _sliderHP;
	void Update () {
	
		_sliderHP.value = GetComponent<GameScript>().playerHP;
		
		// With maximum 100, a value of 50 is green, 30 is yellow and 25 is red.
		if(_sliderHP.value >= _sliderHP.maxValue * 0.5f)
		{
			criticalAudio.SetActive(false);
			_sliderHP.fillRect.gameObject.GetComponent<Image>().color = Color.green;
		}else if(_sliderHP.value <= _sliderHP.maxValue * 0.5f  && _sliderHP.value > _sliderHP.maxValue * 0.25f)
		{
			criticalAudio.SetActive(false);

			_sliderHP.fillRect.gameObject.GetComponent<Image>().color = Color.yellow;
		}else if(_sliderHP.value <= _sliderHP.maxValue * 0.25f)
		{
			criticalAudio.SetActive(true);
			_sliderHP.fillRect.gameObject.GetComponent<Image>().color = Color.red;
		}
	}
}
