/*
 * Runs a loading sequence in which cars are driven onto a carrier one at a time before the truck
 * drives off. When the collider named tankBody enters this trigger, the current car, indexed by
 * the static GameController.counter, is parented to parentObject at its matching loadedPosition,
 * loses its controls and rigidbody, and counter advances. After 1.5 seconds nextCar gives control,
 * camera and parking marker to the next car, or, once every car is loaded, to the truck and
 * trailer, and then turns this script off. cars and loadedPosition are parallel arrays; controls
 * and parkings need one extra entry for the truck stage.
 */
using UnityEngine;

public class CarLoad : MonoBehaviour
{
    public Transform[] loadedPosition;
    public Transform parentObject;
    public GameObject[] cars;
    public GameObject[] controls;
    public GameObject[] parkings;
    public GameObject truck;
    public GameObject trailer;

    // Use this for initialization
    void Start()
    {
        // Found by name at start; the truck and trailer are enabled only after the last car is
        // loaded.
        truck = GameObject.Find("ArmyTruck");
        trailer = GameObject.Find("back_body");
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnTriggerEnter(Collider entered)
    {
        // The counter check keeps a trigger that arrives after the last car from indexing past the
        // end of cars.
        if (entered.collider.name == "tankBody" && GameController.counter < cars.Length)
        {

            cars[GameController.counter].transform.parent = parentObject.transform;
            cars[GameController.counter].transform.localPosition = loadedPosition[GameController.counter].transform.localPosition;
            cars[GameController.counter].transform.localRotation = loadedPosition[GameController.counter].transform.localRotation;
            // Disables an AudioSource on the car before its CarController is turned off.
            cars[GameController.counter].GetComponent<CarController>().resetSound();

            cars[GameController.counter].GetComponent<CarController>().enabled = false;

            // Only the steering component that matches the tilt setting is disabled, the same one
            // CarController enabled.
            if (PlayerPrefs.GetInt("tilt") == 0)
            {
                cars[GameController.counter].GetComponent<RotationCarController>().enabled = false;
            }

            if (PlayerPrefs.GetInt("tilt") == 1)
            {
                cars[GameController.counter].GetComponent<AccelerometerInput>().enabled = false;
            }
            parkings[GameController.counter].SetActive(false);
            // Destroys the object named wheels plus the index, such as wheels0 for the first car,
            // and removes the car's Rigidbody so it rides on parentObject instead of being
            // simulated.
            Destroy(GameObject.Find("wheels" + GameController.counter));
            Destroy(cars[GameController.counter].GetComponent<Rigidbody>());
            controls[GameController.counter].SetActive(false);
            // counter is static and shared with GameController, so this increment is what nextCar
            // and the next trigger read.
            GameController.counter++;

            // Invoke finds nextCar by its string name, so renaming that method breaks the call
            // without a compile error.
            Invoke("nextCar", 1.5f);
        }

    }

    void nextCar()
    {
        if (GameController.counter < cars.Length)
        {
            cars[GameController.counter].GetComponent<CarController>().enabled = true;
            // Making the next car's Rigidbody non-kinematic hands it to physics.
            cars[GameController.counter].GetComponent<Rigidbody>().isKinematic = false;
            if (PlayerPrefs.GetInt("tilt") == 0)
            {
                cars[GameController.counter].GetComponent<RotationCarController>().enabled = true;
            }

            if (PlayerPrefs.GetInt("tilt") == 1)
            {
                cars[GameController.counter].GetComponent<AccelerometerInput>().enabled = true;
            }
            // The camera follows the new car 6 units behind and 2.5 up; the truck stage uses 11
            // and 5.
            Camera.main.GetComponent<SmoothFollow>().SetTarget(cars[GameController.counter].transform);
            Camera.main.GetComponent<SmoothFollow>().distance = 6f;
            Camera.main.GetComponent<SmoothFollow>().height = 2.5f;
            controls[GameController.counter].SetActive(true);
            parkings[GameController.counter].SetActive(true);
        }
        else
        {
            // GameObject.Find returns only active objects, so tale must still be active at this
            // point.
            GameObject.Find("tale").SetActive(false);
            Camera.main.GetComponent<SmoothFollow>().SetTarget(trailer.transform);
            Camera.main.GetComponent<SmoothFollow>().distance = 11f;
            Camera.main.GetComponent<SmoothFollow>().height = 5f;
            truck.GetComponent<CarController>().enabled = true;

            if (PlayerPrefs.GetInt("tilt") == 0)
            {
                truck.GetComponent<RotationCarController>().enabled = true;
            }

            if (PlayerPrefs.GetInt("tilt") == 1)
            {
                truck.GetComponent<AccelerometerInput>().enabled = true;
            }

            truck.GetComponent<Rigidbody>().isKinematic = false;
            trailer.GetComponent<Rigidbody>().isKinematic = false;
            parkings[GameController.counter].SetActive(true);
            controls[GameController.counter].SetActive(true);

            // Unity still sends trigger events to a disabled script, so it is the counter check in
            // OnTriggerEnter, not this flag, that stops further loading.
            enabled = false;

        }

    }

}
