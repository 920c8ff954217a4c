/*
 * Hides the first 16 objects in MissMesh at start, so the array needs at least 16 entries.
 */
using UnityEngine;

public class MisMeshCloses : MonoBehaviour {
    public GameObject[] MissMesh;
    public void Start()
    {
        for (int i = 0; i < 16; i++)
        {
            MissMesh[i].SetActive(false);
        }
    }
    
}
