using UnityEngine;

/// <summary>
/// On-screen steering wheel: the left and right buttons turn it towards full lock, and it returns
/// to the centre when both are released; feeds the sibling CarController's steer.
/// </summary>
public class RotationCarController : MonoBehaviour {

    public Transform steeringWheel;
    public float turnSpeed = 340;
    float angle;
    bool left, right;
    CarController car;

    void Start()
    {
        car = transform.GetComponent<CarController>();
    }

    void Update()
    {
        float goal = 0;
        if (left)
            goal = -170;
        if (right)
            goal = 170;

        angle = Mathf.MoveTowards(angle, goal, turnSpeed * Time.deltaTime);
        // Turns clockwise for a right turn.
        steeringWheel.localRotation = Quaternion.Euler(0, 0, -angle);

        // CarController's divider is 170 / maxSteer, so full lock gives maxSteer.
        car.steer = angle / car.divider;
    }

    public void leftDown()
    {
        left = true;
    }

    public void leftUp()
    {
        left = false;
    }

    public void rightDown()
    {
        right = true;
    }

    public void rightUp()
    {
        right = false;
    }
}
