/*
 * Each frame, for the first 32 entries, shows LvlMesh[i] when Levels[i] is active in the
 * hierarchy; this script only ever shows them, and both arrays need 32 entries.
 */
using UnityEngine;

public class MissionMeshClose : MonoBehaviour {
    public GameObject[] Levels;
    public GameObject[] LvlMesh;

    public void Update()
    {
        for( int i=0; i<32; i++)
        {
            if (Levels[i].activeInHierarchy)
            {
                LvlMesh[i].SetActive(true);
            }
                
            
        }
    }
}
