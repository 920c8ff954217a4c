/*
 * Sets the zoomClose Slider to 28.5 once, at start.
 */
using UnityEngine;
using UnityEngine.UI;

public class OpenZoomValue : MonoBehaviour {
	public GameObject zoomClose;

    public void Start()
    {
        zoomClose.GetComponent<Slider>().value = 28.5F;
    }
	

	void Update () {
	
	}
}
