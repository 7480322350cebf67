using UnityEngine;

/// <summary>
/// The start: builds the loading level and plays it as the engine and a player would, printing
/// one line a step with what the scripts computed.
/// </summary>
public static class Program
{
    public static void Main()
    {
        var level = Level.Build(0);
        // The first frame starts the scripts, as loading a scene does.
        Engine.Frame(0.05f);
        for (int i = 0; i < level.cars.Length; i++)
        {
            var car = level.cars[i].GetComponent<CarController>();
            var wheel = car.wheels[0].GetComponent<WheelCollider>();
            var rear = car.wheels[2].GetComponent<WheelCollider>();
            var steering = level.cars[i].GetComponent<RotationCarController>();
            car.raceDown();
            steering.rightDown();
            Level.Run(1);
            Debug.Log($"{car.name} gas and right: motorTorque {rear.motorTorque:F1}, steerAngle {wheel.steerAngle:F1}");
            car.raceUp();
            steering.rightUp();

            level.ramp.SendMessage("OnTriggerEnter", level.bodies[i]);
            Debug.Log($"{car.name} reaches the ramp: parked at {car.transform.localPosition} on {car.transform.parent.name}");
            Level.Run(1.6f);
            Debug.Log($"1.5 s later: {Controlled(level)} has control, the camera follows {Follow()}");
        }

        var truck = level.truck.GetComponent<CarController>();
        truck.raceDown();
        Level.Run(1);
        Debug.Log($"ArmyTruck gas: motorTorque {truck.wheels[2].GetComponent<WheelCollider>().motorTorque:F1}, {Controlled(level)} has control, the camera follows {Follow()}");
    }

    static string Controlled(Level level)
    {
        foreach (var vehicle in new[] { level.cars[0], level.cars[1], level.truck })
            if (vehicle.GetComponent<CarController>().enabled)
                return vehicle.name;
        return "nothing";
    }

    static string Follow()
    {
        var follow = Camera.main.GetComponent<SmoothFollow>();
        return $"{follow.target.name} at distance {follow.distance}, height {follow.height}";
    }
}
