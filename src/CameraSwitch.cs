/*
 * Toggles an inner camera object on and off from a UI call and ignores the request while the game
 * is over or paused; the static flag tracks whether that camera is on.
 */
using UnityEngine;

public class CameraSwitch : MonoBehaviour
{
    RaycastHit hit;
    public static bool flag;
    Ray ray;
    public GameObject innerCam;
    // Use this for initialization
    void Start()
    {
    
        // flag is static and survives scene loads, so it is reset here.
        flag = false;
    }

    // Update is called once per frame
    void Update()
    {
    }
    public void cameraChange()
    {
        if (!GameController.IsGameOver && !GameController.IsGamePaused)
        {
            if (!flag)
            {
                flag = true;
                innerCam.SetActive(true); ;
            }
            else
            {
                innerCam.gameObject.SetActive(false);
                flag = false;
            }
        }

    }
}
