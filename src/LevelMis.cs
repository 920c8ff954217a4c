/*
 * Each frame sets the Gun on cross to use CrosshairZoom while game is active in the hierarchy, and
 * CrosshairImg2 otherwise.
 */
using UnityEngine;

public class LevelMis : MonoBehaviour {
    public GameObject game;
    public GameObject cross;
    public void Update()
    {
        if (game.activeInHierarchy)
        {
            cross.GetComponent<Gun>().CrosshairImg = cross.GetComponent<Gun>().CrosshairZoom;

        }
        else
        {
            cross.GetComponent<Gun>().CrosshairImg = cross.GetComponent<Gun>().CrosshairImg2;
        }
    }
        
}
