/*
 * Drives a four-wheel vehicle through WheelColliders. raceDown/raceUp and breakDown/breakUp set
 * the pedal flags, GearPressed flips the direction, and the public steer value is written from
 * outside, for example by AccelerometerInput. Each Update turns the flags into motor and brake
 * torque, applies steering, adjusts engine pitch and smoke, and spins the visible wheels by
 * collider rpm. The PlayerPrefs tilt setting decides whether RotationCarController or
 * AccelerometerInput is enabled. wheels, tyre and frdisks are indexed by position: 0 and 1 steer,
 * while 2 and 3 are driven whenever the car is not braking.
 */
using UnityEngine;

public class CarController : MonoBehaviour
{
    public Sprite ForwardGear;
    public Sprite ReverseGear;
    public UnityEngine.UI.Image GearRenderer;

    public Transform[] wheels;
    public Transform[] frdisks;
    public Transform[] tyre;
    public Transform[] ExtraRearWheels;

    public Vector3 Center_of_Mass;
    /// <summary>
    /// Holds the throttle sign from the flags (0, 0.6 or -0.6) until Update multiplies it by
    /// enginePower to give the motor torque.
    /// </summary>
    public float power;
    public float brake;
    public float steer;
    public float enginePower = 30;
    public float maxSteer = 15;
    /// <summary>
    /// Recomputed every frame as 170 / maxSteer, for example 170 / 15 ≈ 11.33 with the default.
    /// </summary>
    public float divider = 30;

    public bool isForwardGear;
    bool apply_gas;
    bool apply_brakes;

    public bool isFourWheelDrive;

    public AudioClip sound_carIdle;
    public AudioClip crash;


    public AudioSource carIdle_audio;

    Sprite BreakPressed;
    Sprite RacePressed;
    Sprite GearChanged;

    Sprite BreakImage;
    Sprite RaceImage;
    Sprite GearImage;

    public ParticleEmitter normalSmoke;
    public ParticleEmitter heavySmoke;

    public int extraMultiple;
    /// <summary>
    /// Steering multiplier: extraMultiple in tilt mode and 1 in button mode, so steer * multiple
    /// gives the front wheel angle in degrees.
    /// </summary>
    int multiple;

    bool touchDown;

    /// <summary>
    /// Brake torque per unit of rigidbody mass; for example, mass 1500 × 0.025 gives 37.5 while
    /// braking.
    /// </summary>
    public float breakValue = 0.025f;
    void Start()
    {
        isForwardGear = true;
        apply_gas = false;
        apply_brakes = false;

        // Read once at start; a value of 1 gives the front wheels motor torque as well.
        isFourWheelDrive = PlayerPrefs.GetInt("fourwheeldrive") == 1;
        sound_carIdle = (AudioClip)Resources.Load("Sounds/carSound", typeof(AudioClip));

        // A new AudioSource is added for the idle loop, and it starts playing after a 2-second
        // delay.
        carIdle_audio = transform.gameObject.AddComponent<AudioSource>();
        crash = (AudioClip)Resources.Load("Sounds/hardCarsh", typeof(AudioClip));

        carIdle_audio.clip = sound_carIdle;
        carIdle_audio.rolloffMode = AudioRolloffMode.Logarithmic;
        carIdle_audio.volume = 0.6f;
        carIdle_audio.loop = true;
        carIdle_audio.PlayDelayed(2);
    }

    void Update()
    {
        divider = 170/ maxSteer;

        // Applied again every frame, so changes to Center_of_Mass take effect while running.
        rigidbody.centerOfMass = Center_of_Mass;

        if (PlayerPrefs.GetInt("tilt") == 1)
        {
            // Switches components only while button steering is still active, so the swap happens
            // once after tilt is chosen.
            if (transform.GetComponent<RotationCarController>().isActiveAndEnabled)
            {
                Debug.Log("here");
                transform.GetComponent<RotationCarController>().enabled = false;
                transform.GetComponent<AccelerometerInput>().enabled = true;
            }

            // Set on every frame, also for a car whose button steering starts disabled.
            multiple = extraMultiple;
        }
        // Button mode enables RotationCarController and disables AccelerometerInput every frame.
        // With a tilt value other than 0 or 1, multiple keeps its last value, which starts at 0.
        if (PlayerPrefs.GetInt("tilt") == 0)
        {
            multiple = 1;
            transform.GetComponent<RotationCarController>().enabled = true;
            transform.GetComponent<AccelerometerInput>().enabled = false;
        }
        // With neither pedal held the car coasts: no throttle, low idle volume and normal smoke.
        if (!apply_gas && !apply_brakes)
        {
            power = 0;
            carIdle_audio.pitch = 1;
            carIdle_audio.volume = 0.25f;
            normalSmoke.emit = true;
            heavySmoke.emit = false;
        }

        if (apply_gas && isForwardGear)
        {

            // Pitch rises 0.02 per frame while gas is held and stops once it passes 1.7, which
            // takes roughly 35 frames from 1. It returns to 1 only when neither pedal is held.
            if (carIdle_audio.pitch <= 1.7f)
            {
                carIdle_audio.pitch += 0.02f;
                carIdle_audio.volume = 0.75f;
            }

            power = 0.6f;
            heavySmoke.emit = true;
            normalSmoke.emit = false;
        }

        if (apply_gas && !isForwardGear)
        {
            power = -0.6f;
            heavySmoke.emit = true;
            normalSmoke.emit = false;
            if (carIdle_audio.pitch <= 1.7f)
            {
                carIdle_audio.pitch += 0.02f;
                carIdle_audio.volume = 0.75f;
            }
        }

        // Braking does not depend on the gear, and both pedals can be held at once; braking then
        // wins below, because brake > 0 zeroes all motor torque.
        if (apply_brakes)
        {
            brake = rigidbody.mass * breakValue;
        }
        else
        {
            brake = rigidbody.mass * 0;
        }
        // With the default enginePower this gives 0.6 × 30 = 18 forward or -18 in reverse.
        power = power * enginePower * 1f;

        // Only colliders 0 and 1 steer; for example, steer 0.5 with multiple 20 gives a 10° wheel
        // angle.
        GetCollider(0).steerAngle = steer * multiple;
        GetCollider(1).steerAngle = steer * multiple;

        if (brake > 0)
        {
            GetCollider(0).brakeTorque = brake;
            GetCollider(1).brakeTorque = brake;
            GetCollider(2).brakeTorque = brake;
            GetCollider(3).brakeTorque = brake;

            // All wheels lose drive while braking.
            GetCollider(0).motorTorque = 0;
            GetCollider(1).motorTorque = 0;
            GetCollider(2).motorTorque = 0;
            GetCollider(3).motorTorque = 0;
        }
        else
        {
            // Without braking, rear colliders 2 and 3 always get power, and the front ones get it
            // only in four-wheel drive because they are set to zero first.
            GetCollider(0).brakeTorque = 0;
            GetCollider(1).brakeTorque = 0;
            GetCollider(2).brakeTorque = 0;
            GetCollider(3).brakeTorque = 0;
            GetCollider(0).motorTorque = 0;
            GetCollider(1).motorTorque = 0;
            GetCollider(2).motorTorque = power;
            GetCollider(3).motorTorque = power;

            if (isFourWheelDrive)
            {
                GetCollider(0).motorTorque = power;
                GetCollider(1).motorTorque = power;
            }
        }

        // Front disks turn about Y to show the current steer angle.
        frdisks[0].localRotation = Quaternion.Euler(0, GetCollider(0).steerAngle, 0);
        frdisks[1].localRotation = Quaternion.Euler(0, GetCollider(1).steerAngle, 0);

        // rpm × 6 converts revolutions per minute into degrees per second (360 / 60), so
        // multiplying by deltaTime gives this frame's spin.
        tyre[0].Rotate((GetCollider(0).rpm * 6) * Time.deltaTime, 0, 0);
        tyre[1].Rotate((GetCollider(1).rpm * 6) * Time.deltaTime, 0, 0);
        tyre[2].Rotate((GetCollider(2).rpm * 6) * Time.deltaTime, 0, 0);
        tyre[3].Rotate((GetCollider(3).rpm * 6) * Time.deltaTime, 0, 0);

        if (ExtraRearWheels.Length > 0)
        {
            foreach (Transform t in ExtraRearWheels)
            {
                // Extra rear wheels copy rear collider 2's rpm.
                t.Rotate((GetCollider(2).rpm * 6) * Time.deltaTime, 0, 0);
            }
        }
    }

    public void stopAllSounds()
    {
        carIdle_audio.Stop();
    }

    /// <summary>
    /// Looks up the WheelCollider on every call; Update needs at least four wheels entries, each
    /// with a collider.
    /// </summary>
    WheelCollider GetCollider(int n)
    {
        return wheels[n].gameObject.GetComponent<WheelCollider>();
    }

    public void raceDown()
    {
        apply_gas = true;
    }

    public void raceUp()
    {
        apply_gas = false;
    }

    public void breakDown()
    {
        apply_brakes = true;
    }

    public void breakUp()
    {
        apply_brakes = false;
    }

    /// <summary>
    /// Swaps the gear icon together with the flag, so the image matches the current direction.
    /// </summary>
    public void GearPressed()
    {
        if (isForwardGear)
        {
            GearRenderer.sprite = ReverseGear;
            isForwardGear = false;
        }
        else
        {
            GearRenderer.sprite = ForwardGear;
            isForwardGear = true;
        }
    }

    /// <summary>
    /// Disables whichever AudioSource GetComponent finds first on this object; CarLoad calls this
    /// when a car is loaded.
    /// </summary>
    public void resetSound()
    {
        transform.GetComponent<AudioSource>().enabled = false;
    }

    void OnCollisionEnter(Collision coll)
    {

    }

    void OnCollisionStay(Collision collisionInfo)
    {

        foreach (ContactPoint t in collisionInfo.contacts)
        {

            if (t.thisCollider.tag == "body")
            {

            }

        }
    }
}
