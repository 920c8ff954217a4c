/*
 * Teleports an object tagged Player or Soldier_walk that enters this trigger to roof or down,
 * depending on isRoof. At the same moment it switches on the scene's SceneFadeInOut panel, paints
 * it black and sets sceneStarting so the fade can run over the jump.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GateScript : MonoBehaviour {

	public bool isRoof;

	public Transform roof;
	public Transform down;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other)
	{
        if (other.tag == "Player"||other.tag=="Soldier_walk") {
            
			SceneFadeInOut sfi = (SceneFadeInOut)FindObjectOfType(typeof(SceneFadeInOut));
			if (!sfi.sceneStarting) {
				sfi.sceneStarting = true;
			}
			sfi.panel.SetActive(true);
			sfi.panel.GetComponent<Image>().color = Color.black;
			if (isRoof) {
				other.gameObject.transform.position = roof.position;
			}else{
				other.gameObject.transform.position = down.position;
			}
			}
		}
}
