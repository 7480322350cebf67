/*
 * Drives the first car of a freshly built level through its on-screen buttons, tilt and ramp, one
 * Engine.Frame or Level.Run at a time. Each case checks the torques, angles, sprites and sounds
 * the scripts leave on the components. StartLevel rebuilds the scene for each case. PlayerPrefs,
 * Application.platform and Input.acceleration are static and outlive a rebuild, so each test sets
 * the ones it relies on before building.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in engine holds one scene for the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class DrivingTests
{
    /// <summary>
    /// One frame after Build runs the Start of every active script, so inputs pressed afterwards
    /// reach started scripts.
    /// </summary>
    static (Level, CarController, WheelCollider[]) StartLevel(int tilt)
    {
        var level = Level.Build(tilt);
        Engine.Frame(0.05f);
        var car = level.cars[0].GetComponent<CarController>();
        return (level, car, car.wheels.Select(w => w.GetComponent<WheelCollider>()).ToArray());
    }

    [Fact]
    public void GasGearAndBrakeDriveTheWheels()
    {
        PlayerPrefs.SetInt("fourwheeldrive", 1);
        var (_, car, wheels) = StartLevel(0);
        Assert.Equal("carSound", car.carIdle_audio.clip.name);
        car.raceDown();
        Level.Run(2);
        // After two seconds of gas with four-wheel drive on, all four wheels are expected at 18,
        // to three decimal places.
        Assert.All(wheels, w => Assert.Equal(18f, w.motorTorque, 3));
        Assert.InRange(car.carIdle_audio.pitch, 1.7f, 1.75f);
        Assert.True(car.heavySmoke.emit && !car.normalSmoke.emit);

        car.GearPressed();
        Engine.Frame(0.05f);
        Assert.Equal(car.ReverseGear, car.GearRenderer.sprite);
        Assert.Equal(-18f, wheels[0].motorTorque, 3);

        car.raceUp();
        car.breakDown();
        Engine.Frame(0.05f);
        Assert.All(wheels, w => Assert.Equal(25f, w.brakeTorque, 3));
        Assert.Equal(0, wheels[2].motorTorque + wheels[3].motorTorque);

        car.breakUp();
        Engine.Frame(0.05f);
        Assert.All(wheels, w => Assert.Equal(0, w.motorTorque + w.brakeTorque));
        Assert.Equal(1f, car.carIdle_audio.pitch);
        Assert.True(car.normalSmoke.emit && !car.heavySmoke.emit);

        // Without four-wheel drive only the rear wheels drive.
        PlayerPrefs.SetInt("fourwheeldrive", 0);
        (_, car, wheels) = StartLevel(0);
        car.raceDown();
        Engine.Frame(0.05f);
        Assert.Equal(0f, wheels[0].motorTorque + wheels[1].motorTorque);
        Assert.All(wheels.Skip(2), w => Assert.Equal(18f, w.motorTorque, 3));
    }

    [Fact]
    public void OnScreenWheelSteersAndTurnsDisksAndTyres()
    {
        var (level, car, wheels) = StartLevel(0);
        var steering = level.cars[0].GetComponent<RotationCarController>();
        steering.rightDown();
        Level.Run(1);
        // At 340 degrees a second the on-screen wheel reaches its 170 lock after half a second, so
        // one second of right is expected to give the full 15.
        Assert.Equal(15f, wheels[0].steerAngle, 3);
        Assert.Equal(Quaternion.Euler(0, wheels[1].steerAngle, 0), car.frdisks[1].localRotation);
        steering.rightUp();
        Level.Run(1);
        Assert.Equal(0f, wheels[1].steerAngle, 3);
        steering.leftDown();
        Level.Run(1);
        Assert.Equal(-15f, wheels[0].steerAngle, 3);

        // The extra rear wheels turn with a rear wheel, not with the steered front wheel 1.
        wheels[2].rpm = 60;
        // With no physics the rear wheel's rpm is set by hand. One frame is then expected to turn
        // tyre 2 and the extra wheel but leave tyre 1 still.
        Engine.Frame(0.05f);
        Assert.NotEqual(Quaternion.identity, car.tyre[2].localRotation);
        Assert.NotEqual(Quaternion.identity, car.ExtraRearWheels[0].localRotation);
        Assert.Equal(Quaternion.identity, car.tyre[1].localRotation);
    }

    [Fact]
    public void TiltSteersOnAndroidAlsoForTheCarHandedControlLater()
    {
        Application.platform = RuntimePlatform.Android;
        Input.acceleration = new Vector3(0.5f, 0, 0);
        var (level, _, wheels) = StartLevel(1);
        Level.Run(3);
        Assert.False(level.cars[0].GetComponent<RotationCarController>().enabled);
        Assert.Equal(7.5f, wheels[0].steerAngle, 1);

        // No physics detects the ramp contact, so the test sends OnTriggerEnter with car0's body
        // collider itself, as Program does.
        level.ramp.SendMessage("OnTriggerEnter", level.bodies[0]);
        Level.Run(5);
        var next = level.cars[1].GetComponent<CarController>().wheels[0].GetComponent<WheelCollider>();
        Assert.Equal(7.5f, next.steerAngle, 1);

        Application.platform = RuntimePlatform.WindowsEditor;
        Input.acceleration = new Vector3(-0.5f, 0, 0);
        Level.Run(1);
        // After the platform goes back and the tilt reverses, car1's angle is still expected at
        // 7.5.
        Assert.Equal(7.5f, next.steerAngle, 1);
    }
}
