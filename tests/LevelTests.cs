/*
 * Exercises the truck-loading level end to end. Level.Build creates the scene, Engine.Frame and
 * Level.Run advance simulated time, and SendMessage delivers trigger and collision events straight
 * to components. GameController keeps static state (IsGameOver, IsGamePaused, counter) that
 * carries from one fact to the next, so several facts build a fresh level and first check that
 * this state was reset. Contact and Solid build minimal collision inputs, and WalkUntilNear steps
 * frames until a walker reaches a point.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// Builds a Collision with exactly one contact, pairing the collider on the receiving object
    /// with the collider it touched.
    /// </summary>
    static Collision Contact(Collider thisCollider, Collider otherCollider) =>
        new Collision { contacts = new[] { new ContactPoint { thisCollider = thisCollider, otherCollider = otherCollider } } };

    /// <summary>
    /// The tag defaults to Untagged, so an object only carries a meaningful tag such as stop or
    /// terrain when the caller passes one.
    /// </summary>
    static Collider Solid(string name, string tag = "Untagged") => new GameObject(name) { tag = tag }.AddComponent<Collider>();

    [Fact]
    public void TheStartLoadsBothCarsThenTheTruckDrives()
    {
        // Runs the whole program and collects its logged text. One expected line reports the
        // second car parked on back_body, and the other reports the truck taking control with the
        // camera following.
        var output = MenuTests.Capture(Program.Main);
        Assert.Contains("car1 reaches the ramp: parked at (0.0, 1.0, -3.0) on back_body", output);
        Assert.Contains("ArmyTruck gas: motorTorque 18.0, ArmyTruck has control, the camera follows back_body", output);
    }

    [Fact]
    public void CarsAreLoadedOneByOneThenTheTruckTakesOver()
    {
        var level = Level.Build(0);
        Engine.Frame(0.05f);
        var follow = level.mainCamera.GetComponent<SmoothFollow>();
        var car0 = level.cars[0];
        // A wheel collider entering the ramp trigger must not count as an arrival, so counter
        // stays at 0. The body collider on the next step is what parks the car.
        level.ramp.SendMessage("OnTriggerEnter", car0.GetComponent<CarController>().wheels[0].GetComponent<Collider>());
        Assert.Equal(0, GameController.counter);

        // Parking reparents the car under the trailer at its loaded slot. It also removes the
        // car's controllers, its parking and control markers, its wheels object and its Rigidbody.
        level.ramp.SendMessage("OnTriggerEnter", level.bodies[0]);
        Assert.Equal(level.trailer.transform, car0.transform.parent);
        Assert.Equal(level.ramp.loadedPosition[0].localPosition, car0.transform.localPosition);
        Assert.False(car0.GetComponent<CarController>().enabled || car0.GetComponent<RotationCarController>().enabled);
        Assert.False(level.ramp.parkings[0].activeSelf || level.ramp.controls[0].activeSelf);
        Assert.Null(GameObject.Find("wheels0"));
        Assert.Null(car0.GetComponent<Rigidbody>());

        // Running 1.6 seconds of frames is enough for the next car to be armed with a dynamic body
        // and for the camera to retarget it at distance 6 and height 2.5.
        Level.Run(1.6f);
        var car1 = level.cars[1];
        Assert.True(car1.GetComponent<CarController>().enabled && car1.GetComponent<RotationCarController>().enabled);
        Assert.True(level.ramp.controls[1].activeSelf && level.ramp.parkings[1].activeSelf);
        Assert.False(car1.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal((car1.transform, 6f, 2.5f), (follow.target, follow.distance, follow.height));

        // Parking the second car hands over to the truck. Both truck and trailer bodies turn
        // dynamic, tale hides, the third marker pair shows, the camera pulls back to 11 by 5 on
        // the trailer, and the ramp disables itself.
        level.ramp.SendMessage("OnTriggerEnter", level.bodies[1]);
        Level.Run(1.6f);
        Assert.True(level.truck.GetComponent<CarController>().enabled && level.truck.GetComponent<RotationCarController>().enabled);
        Assert.False(level.truck.GetComponent<Rigidbody>().isKinematic || level.trailer.GetComponent<Rigidbody>().isKinematic);
        Assert.False(level.tale.activeSelf);
        Assert.True(level.ramp.controls[2].activeSelf && level.ramp.parkings[2].activeSelf);
        Assert.Equal((level.trailer.transform, 11f, 5f), (follow.target, follow.distance, follow.height));
        Assert.False(level.ramp.enabled);

        // A repeat trigger after the ramp is disabled does not count again, so counter ends at 2,
        // one per car.
        level.ramp.SendMessage("OnTriggerEnter", level.bodies[1]);
        Level.Run(1.6f);
        Assert.Equal(2, GameController.counter);
    }

    [Fact]
    public void FollowCameraStandsBehindAndAboveItsTarget()
    {
        Application.LoadLevel(0);
        var target = new GameObject("target").transform;
        target.position = new Vector3(10, 0, 10);
        // With the target at (10,0,10) facing +X, standing 6 behind and 2.5 above gives (4, 2.5,
        // 10). The next check walks along the camera's forward for the full distance and expects
        // to land on the target, meaning the camera looks straight at it.
        target.localRotation = Quaternion.Euler(0, 90, 0);
        var follow = new GameObject("camera").AddComponent<SmoothFollow>();
        follow.SetTarget(target);
        Level.Run(5);
        Assert.True(Vector3.Distance(new Vector3(4, 2.5f, 10), follow.transform.position) < 0.01f);
        var ahead = follow.transform.position + follow.transform.forward * Vector3.Distance(follow.transform.position, target.position);
        Assert.True(Vector3.Distance(target.position, ahead) < 0.01f);
    }

    [Fact]
    public void ANewLevelStartsAfreshAndACrashEndsItOnce()
    {
        // Sets the static flags and counter to dirty values first, so the reset done by the new
        // level can be observed.
        GameController.IsGameOver = GameController.IsGamePaused = true;
        GameController.counter = 2;
        var level = Level.Build(0);
        var crash = level.cars[0].AddComponent<CarCollision>();
        Engine.Frame(0.05f);
        Assert.False(GameController.IsGameOver || GameController.IsGamePaused);
        Assert.Equal(0, GameController.counter);

        // Game over needs both the ambulancebody part and a stop-tagged collider. A body hitting a
        // stop wall alone, or ambulancebody touching an untagged house alone, leaves the game
        // running.
        var body = Solid("ambulancebody");
        crash.SendMessage("OnCollisionEnter", Contact(level.bodies[0], Solid("wall", "stop")));
        crash.SendMessage("OnCollisionStay", Contact(body, Solid("house")));
        Assert.False(GameController.IsGameOver || level.gameOverPanel.activeSelf);

        crash.SendMessage("OnCollisionEnter", Contact(body, Solid("wall", "stop")));
        Assert.True(GameController.IsGameOver && level.gameOverPanel.activeSelf);
        // After the panel is hidden, GameOverMessage does not reopen it, so the end is shown only
        // once.
        level.gameOverPanel.SetActive(false);
        level.mainCamera.SendMessage("GameOverMessage", 3);
        Assert.False(level.gameOverPanel.activeSelf);

        // Terrain contact does not end the game, even with the flag cleared.
        GameController.IsGameOver = false;
        crash.SendMessage("OnCollisionStay", Contact(body, Solid("hill", "terrain")));
        Assert.False(GameController.IsGameOver);
    }

    /// <summary>
    /// Steps at most 200 frames of 0.05 s, which is 10 simulated seconds, and returns true as soon
    /// as the walker is within 3 units of the point.
    /// </summary>
    static bool WalkUntilNear(Transform walker, Transform point)
    {
        for (int i = 0; i < 200; i++)
        {
            Engine.Frame(0.05f);
            if (Vector3.Distance(walker.position, point.position) < 3)
                return true;
        }
        return false;
    }

    [Fact]
    public void PedestrianWalksItsPathStandsForAChassisAndEndsTheLevelWhenHit()
    {
        var level = Level.Build(0);
        PlayerPrefs.SetString("TrailerName", "back_body");
        var person = new GameObject("pedestrian");
        person.AddComponent<CharacterController>();
        person.AddComponent<Animation>();
        var walker = person.AddComponent<CharactersScript>();
        var first = new GameObject("waypoint0");
        first.transform.position = new Vector3(0, 0, 10);
        var second = new GameObject("waypoint1");
        second.transform.position = new Vector3(10, 0, 10);
        walker.charcterTargets = new[] { first, second };
        // speed is non-public, so reflection sets it to 5.
        typeof(CharactersScript).GetField("speed", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(walker, 5f);

        // The walker visits the waypoints in order and then wraps back to the first, playing
        // Running while it moves.
        Assert.True(WalkUntilNear(person.transform, first.transform));
        Assert.True(WalkUntilNear(person.transform, second.transform));
        Assert.True(WalkUntilNear(person.transform, first.transform));
        Assert.True(person.GetComponent<Animation>().IsPlaying("Running"));

        // A collider named Chassis entering the trigger holds the walker in place on Idle. Its
        // exit lets the walker move again within one frame.
        var chassis = Solid("Chassis");
        walker.SendMessage("OnTriggerEnter", chassis);
        var standing = person.transform.position;
        Level.Run(1);
        Assert.Equal(standing, person.transform.position);
        Assert.True(person.GetComponent<Animation>().IsPlaying("Idle"));
        walker.SendMessage("OnTriggerExit", chassis);
        Engine.Frame(0.05f);
        Assert.NotEqual(standing, person.transform.position);

        Assert.False(GameController.IsGameOver);
        // A collision with the trailer's collider ends the game and shows the panel. TrailerName
        // was stored as back_body at the start of this fact.
        walker.SendMessage("OnCollisionStay", Contact(person.GetComponent<Collider>(), level.trailer.AddComponent<Collider>()));
        Assert.True(GameController.IsGameOver && level.gameOverPanel.activeSelf);
    }

    [Fact]
    public void WhatFallsInTheWaterSinksAndTheLevelEndsTwoSecondsLater()
    {
        var level = Level.Build(0);
        var water = new GameObject("water");
        water.transform.position = new Vector3(0, -1, 20);
        water.AddComponent<Drowned>();
        Engine.Frame(0.05f);
        var crate = Solid("crate");
        // The crate lands at (0,-9,20), which is the water's position moved 8 units down, and the
        // follow camera is switched off.
        water.SendMessage("OnTriggerEnter", crate);
        Assert.Equal(new Vector3(0, -9, 20), crate.transform.position);
        Assert.False(level.mainCamera.GetComponent<SmoothFollow>().enabled);
        // The game is still running after 1.9 s, and 0.2 s later (2.1 s in total) it has ended.
        Level.Run(1.9f);
        Assert.False(GameController.IsGameOver);
        Level.Run(0.2f);
        Assert.True(GameController.IsGameOver);
    }

    [Fact]
    public void CameraButtonTogglesTheInnerCameraUnlessPausedOrOver()
    {
        var level = Level.Build(0);
        Engine.Frame(0.05f);
        var button = level.mainCamera.GetComponent<CameraSwitch>();
        // Each press flips the inner camera on or off. While paused, or after GameOverMessage, a
        // press leaves it off.
        button.cameraChange();
        Assert.True(level.innerCamera.activeSelf);
        button.cameraChange();
        Assert.False(level.innerCamera.activeSelf);

        GameController.IsGamePaused = true;
        button.cameraChange();
        Assert.False(level.innerCamera.activeSelf);
        GameController.IsGamePaused = false;
        level.mainCamera.SendMessage("GameOverMessage", 3);
        button.cameraChange();
        Assert.False(level.innerCamera.activeSelf);
    }
}
