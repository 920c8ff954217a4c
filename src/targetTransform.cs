using UnityEngine;

public class targetTransform : MonoBehaviour
{
    public Transform trans;
   
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Only position is copied, every frame; trans must be assigned.
        transform.position = trans.position;
    }
}
