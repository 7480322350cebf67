/*
 * On Android only, smooths the device's sideways tilt and writes it into the sibling
 * CarController's steer value every frame.
 */
using UnityEngine;

public class AccelerometerInput : MonoBehaviour {

    public float excloValue;
    float smoothTilt;
    CarController car;


    void Start()
    {

        car = transform.GetComponent<CarController>();
    }

    void Update()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            smoothTilt = Mathf.Lerp(smoothTilt, Input.acceleration.x, Time.deltaTime * 3f);

            car.steer = smoothTilt;
        }
    }
}
