// Stand-in for the camera asset's AS_ActionCamera, which is not part of this project: only the
// fields that src/ sets.
using UnityEngine;

public class AS_ActionCamera : MonoBehaviour
{
    public int PresetIndex;
    public bool RandomIndex;
}
