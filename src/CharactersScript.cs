/*
 * Walks a character around a loop of waypoints with a CharacterController, playing Running or Idle
 * animations. Each frame it moves forward at speed, moves on to the next waypoint once within 3
 * units, wrapping from the last back to the first, and turns to face that waypoint on the
 * horizontal plane. Touching the trailer or Chassis sends GameOverMessage to Main Camera once. A
 * Chassis trigger pauses walking while that object is inside and resumes it on exit.
 */
using UnityEngine;

public class CharactersScript : MonoBehaviour
{

    CharacterController charctercontroller;
    public GameObject[] charcterTargets;
    int counter;
    Vector3 pos, lookingDirection;
    [SerializeField]
    private float speed;

    bool cought;

    string trailerName;
    string truckName;

    bool move;
    // Use this for initialization
    void Start()
    {

        move = true;
        charctercontroller = transform.GetComponent<CharacterController>();
        counter = 0;

        // Read once at start; the trailer name decides which collider sends the game-over message.
        trailerName = PlayerPrefs.GetString("TrailerName");
        truckName = PlayerPrefs.GetString("TruckName");
    }

    // Update is called once per frame
    void Update()
    {

        if (move)
        {
            pos = transform.forward * speed;

            transform.animation.Play("Running");
            // SimpleMove takes a speed in units per second and applies gravity itself, so
            // deltaTime is not used here.
            charctercontroller.SimpleMove(pos);
        }
        else
        {
            transform.animation.Play("Idle");
        }
        // Keep moving to different way points


        if (Vector3.Distance(transform.position, charcterTargets[counter].transform.position) < 3)
        {
            // For example, with 4 targets counter goes 0, 1, 2, 3 and then back to 0.
            if (counter == charcterTargets.Length - 1)
            {
                counter = 0;
            }
            else
            {
                counter = counter + 1;
            }
        }

        // Rotate the character 
        lookingDirection = new Vector3(charcterTargets[counter].transform.position.x, transform.position.y, charcterTargets[counter].transform.position.z);
        // Looking at a point at the character's own height keeps it upright.
        transform.LookAt(lookingDirection);
        pos.y -= 18 * Time.deltaTime;
        pos = Vector3.zero;

    }

    void OnCollisionStay(Collision collisionInfo)
    {

        foreach (ContactPoint t in collisionInfo.contacts)
        {

            if (t.otherCollider.gameObject.name == trailerName || t.otherCollider.gameObject.name == "Chassis")
            {

                // cought latches after the first hit, so the message is sent only once.
                if (!cought)
                {

                    cought = true;
                    GameObject.Find("Main Camera").SendMessage("GameOverMessage", 3);

                }
            }

        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.collider.name == "Chassis")
        {
            move = false;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.collider.name == "Chassis")
        {
            move = true;
        }
    }
}
