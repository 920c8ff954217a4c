/*
 * Relays on-screen control events to the player object. The zoom slider writes its value into the
 * current gun's zoom field of view, and the zoom toggle sets that gun's Zooming flag. Each other
 * button handler copies its pressed state into a matching boolean field on the player's
 * FPSInputController. Start looks up the main camera by name.
 */
using UnityEngine;
using UnityEngine.UI;

public class CNcontrol : MonoBehaviour
{

    //----[ ZOOM ]-------------------------
    public GameObject _player_fps;
    public GameObject zoomPanel, controlPanel, fps_main_panel, MainCameraObj;
    public float zoomCount = 10f;
    public GameObject ssR;
    // Use this for initialization
    void Start()
    {
        // This replaces any camera assigned in the inspector, and the field becomes null if no
        // object named "Main Camera" exists.
        MainCameraObj = GameObject.Find("Main Camera");
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void zoomCountChange(Slider _slider)
    {
        zoomCount = _slider.value;
        // Only the gun that is current at the moment is changed. For example, a slider value of 25
        // gives that gun a ZoomFOVValue of 25, while a gun selected later keeps its own value.
        _player_fps.GetComponent<GunHanddle>().CurrentGun.GetComponent<Gun>().ZoomFOVValue = zoomCount;
    }
    public void zoomQuit(bool _press)
    {
        // The press is ignored unless the player is assigned and active and its current gun has a
        // Gun component.
        if (_player_fps && _player_fps.activeSelf && _player_fps.GetComponent<GunHanddle>().CurrentGun.GetComponent<Gun>() != null)
        {
            if (_press)
            {
                _player_fps.GetComponent<GunHanddle>().CurrentGun.GetComponent<Gun>().Zooming = true;
            }
            else
            {
                _player_fps.GetComponent<GunHanddle>().CurrentGun.GetComponent<Gun>().Zooming = false;
            }
        }

    }
    //---------[  chang control style ]--------------------
    public void active(bool test)
    {

    }

    public void jumpButton(bool press)
    {

    }
    //---[ OTHER control gun ]-------------------
    public void run_Button(bool isPress)
    {
        // Each handler stores the value it is given, so a flag set to true stays true until the
        // handler is called again with false.
        if (_player_fps.activeSelf)
        {
            _player_fps.GetComponent<FPSInputController>().run = isPress;
        }
    }
    public void reload_Button(bool isPress)
    {
        if (_player_fps)
        {
            _player_fps.GetComponent<FPSInputController>().reload = isPress;
        }
    }
    public void switch_gun_Button(bool isPress)
    {
        if (_player_fps)
        {
            _player_fps.GetComponent<FPSInputController>().switch_gun = isPress;
        }
    }
    public void zoom_in_Button(bool isPress)
    {
        if (_player_fps)
        {
            _player_fps.GetComponent<FPSInputController>().zoom_in = isPress;
        }
    }
    public void zoom_out_Button(bool isPress)
    {
        if (_player_fps)
        {
            _player_fps.GetComponent<FPSInputController>().zoom_out = isPress;
        }
    }
    public void open_zoom_Button(bool isPress)
    {
        if (_player_fps)
        {
            _player_fps.GetComponent<FPSInputController>().open_zoom = isPress;
        }
    }
    public void focus_Button(bool isPress)
    {
        if (_player_fps)
        {
            _player_fps.GetComponent<FPSInputController>().focus = isPress;
        }
    }
    public void fire_Button(bool isPress)
    {
        if (_player_fps)
        {
            _player_fps.GetComponent<FPSInputController>().fire = isPress;
        }
    }
}
