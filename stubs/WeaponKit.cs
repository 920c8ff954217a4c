// Stand-in for the weapon kit's scripts (GunHanddle, Gun, FPSInputController), which are not part
// of this project: only the fields that src/ reads and sets.
using UnityEngine;

public class GunHanddle : MonoBehaviour
{
    public GameObject CurrentGun;
}

public class Gun : MonoBehaviour
{
    public float ZoomFOVValue;
    public bool Zooming;
    public Texture2D CrosshairImg, CrosshairZoom, CrosshairImg2;
}

public class FPSInputController : MonoBehaviour
{
    public bool run, reload, switch_gun, zoom_in, zoom_out, open_zoom, focus, fire;
}
