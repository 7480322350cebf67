/*
 * Builds one fixed scene in code and returns handles to every part it made. Build empties the
 * scene through Application.LoadLevel and stores the tilt setting. It then creates three vehicles
 * with Vehicle, hangs the trailer, load slots and wheels under their owners with Part, and leaves
 * spare objects inactive with Hidden. No script has started when Build returns: the caller's first
 * Engine.Frame runs their Start methods, and Run then advances time in 0.05 s frames.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The loading level as its scene would hold it: the Main Camera, two cars, the truck with its
/// trailer waiting, and the ramp trigger that loads the cars. The engine's part, no game logic.
/// </summary>
public class Level
{
    public GameObject mainCamera, innerCamera, gameOverPanel, truck, trailer, tale;
    public GameObject[] cars;
    /// <summary>
    /// Slot i holds the Collider on the tankBody child of vehicle i, not one on the vehicle itself:
    /// 0 and 1 are the cars and 2 is the truck. These are what callers hand to the ramp's
    /// OnTriggerEnter.
    /// </summary>
    public Collider[] bodies = new Collider[3];
    public CarLoad ramp;

    public static Level Build(int tilt)
    {
        // Clears the objects and queued routines left by any earlier Build, so each call starts
        // from an empty scene; PlayerPrefs are not cleared.
        Application.LoadLevel(0);
        PlayerPrefs.SetInt("tilt", tilt);
        var level = new Level();
        // Only car0 starts driving: its body is non-kinematic and its controllers are enabled,
        // while car1 beside it and the truck wait.
        level.cars = new[] { level.Vehicle(0, "car0", new Vector3(0, 0, -30), true), level.Vehicle(1, "car1", new Vector3(6, 0, -30), false) };
        level.truck = level.Vehicle(2, "ArmyTruck", Vector3.zero, false);
        level.trailer = Part("back_body", level.truck, new Vector3(0, 1, -8));
        level.trailer.AddComponent<Rigidbody>().isKinematic = true;
        level.tale = new GameObject("tale");

        level.mainCamera = new GameObject("Main Camera") { tag = "MainCamera" };
        level.mainCamera.transform.position = new Vector3(0, 2.5f, -36);
        level.mainCamera.AddComponent<Camera>();
        level.gameOverPanel = Hidden("GameOverPanel");
        level.mainCamera.AddComponent<GameController>().gameOverPanel = level.gameOverPanel;
        level.mainCamera.AddComponent<SmoothFollow>().SetTarget(level.cars[0].transform);
        level.innerCamera = Hidden("InnerCamera");
        level.innerCamera.AddComponent<Camera>();
        level.mainCamera.AddComponent<CameraSwitch>().innerCam = level.innerCamera;

        level.ramp = new GameObject("Ramp").AddComponent<CarLoad>();
        level.ramp.parentObject = level.trailer.transform;
        // With the truck at the origin and the trailer at world (0, 1, -8), slots at trailer-local
        // z 3 and -3 land at world (0, 2, -5) and (0, 2, -11).
        level.ramp.loadedPosition = new[] { Part("slot0", level.trailer, new Vector3(0, 1, 3)).transform, Part("slot1", level.trailer, new Vector3(0, 1, -3)).transform };
        level.ramp.cars = level.cars;
        level.ramp.controls = new[] { new GameObject("controls0"), Hidden("controls1"), Hidden("controls2") };
        level.ramp.parkings = new[] { new GameObject("parking0"), Hidden("parking1"), Hidden("parking2") };
        return level;
    }

    /// <summary>Runs frames of 0.05 s for that much game time.</summary>
    public static void Run(float seconds)
    {
        for (float t = 0; t < seconds; t += 0.05f)
            Engine.Frame(0.05f);
    }

    GameObject Vehicle(int index, string name, Vector3 position, bool driving)
    {
        var vehicle = new GameObject(name);
        vehicle.transform.position = position;
        var body = vehicle.AddComponent<Rigidbody>();
        body.mass = 1000;
        body.isKinematic = !driving;
        bodies[index] = Part("tankBody", vehicle, Vector3.zero).AddComponent<Collider>();

        var car = vehicle.AddComponent<CarController>();
        car.enabled = driving;
        car.extraMultiple = 15;
        var wheels = Part("wheels" + index, vehicle, Vector3.zero);
        car.wheels = new Transform[4];
        car.tyre = new Transform[4];
        for (int i = 0; i < 4; i++)
        {
            // Wheels 0 and 1 sit at the front (z 1.5) and 2 and 3 at the rear (z -1.5), with even
            // indices on the left; callers read wheels[2] as a rear wheel.
            var wheel = Part("wheel" + i, wheels, new Vector3(i % 2 == 0 ? -1 : 1, 0, i < 2 ? 1.5f : -1.5f));
            wheel.AddComponent<WheelCollider>();
            car.wheels[i] = wheel.transform;
            // Tyres hang off the vehicle, not the wheel, at the wheel's local position, which
            // matches only because the wheels group sits at the vehicle's origin.
            car.tyre[i] = Part("tyre" + i, vehicle, wheel.transform.localPosition).transform;
        }
        car.frdisks = new[] { Part("disk0", vehicle, Vector3.zero).transform, Part("disk1", vehicle, Vector3.zero).transform };
        car.ExtraRearWheels = new[] { Part("extraWheel", vehicle, new Vector3(0, 0, -2)).transform };
        car.ForwardGear = new Sprite { name = "forward" };
        car.ReverseGear = new Sprite { name = "reverse" };
        car.GearRenderer = new GameObject("gear" + index).AddComponent<Image>();
        car.GearRenderer.sprite = car.ForwardGear;
        car.normalSmoke = Part("smoke", vehicle, Vector3.zero).AddComponent<ParticleEmitter>();
        car.heavySmoke = Part("heavySmoke", vehicle, Vector3.zero).AddComponent<ParticleEmitter>();

        var steering = vehicle.AddComponent<RotationCarController>();
        steering.enabled = driving;
        steering.steeringWheel = new GameObject("steeringWheel" + index).transform;
        vehicle.AddComponent<AccelerometerInput>().enabled = false;
        return vehicle;
    }

    static GameObject Part(string name, GameObject parent, Vector3 localPosition)
    {
        var part = new GameObject(name);
        part.transform.parent = parent.transform;
        part.transform.localPosition = localPosition;
        return part;
    }

    /// <summary>
    /// Camera.main and GameObject.Find skip an inactive object, and Engine.Frame neither starts nor
    /// updates its scripts.
    /// </summary>
    static GameObject Hidden(string name)
    {
        var hidden = new GameObject(name);
        hidden.SetActive(false);
        return hidden;
    }
}
