/*
 * Ends the game once when the collider named ambulancebody touches an object tagged stop or
 * terrain: it plays a crash clip and sends GameOverMessage with 3 to the GameController on Main
 * Camera. OnCollisionStay repeats the check, so contact that continues also counts, and the
 * gameOver field limits the sound and message to one time.
 */
using UnityEngine;

public class CarCollision : MonoBehaviour
{
    bool gameOver = false;
    GameObject body;
    AudioClip crash;
    // Use this for initialization
    void Start()
    {
        body = GameObject.Find("FireTruckBody");

        // Loaded from a Resources folder; the audio property used later needs an AudioSource on
        // this object.
        crash = Resources.Load<AudioClip>("Sounds/HardCrash");
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnCollisionEnter(Collision colided)
    {

        foreach (ContactPoint t in colided.contacts)
        {

            // Every contact point is checked because a single collision can report several
            // colliders of this body, and only contacts on ambulancebody count.
            if (t.otherCollider.tag == "stop" || t.otherCollider.tag == "terrain")
            {

                if (t.thisCollider.name == "ambulancebody" && !gameOver)
                {

                    gameOver = true;

                    audio.PlayOneShot(crash);
                    GameObject.Find("Main Camera").GetComponent<GameController>().SendMessage("GameOverMessage", 3);

                }
            }
        }
    }


    void OnCollisionStay(Collision colided)
    {

        foreach (ContactPoint t in colided.contacts)
        {

            if (t.otherCollider.tag == "stop" || t.otherCollider.tag == "terrain")
            {

                if (t.thisCollider.name == "ambulancebody" && !gameOver)
                {

                    gameOver = true;

                    audio.PlayOneShot(crash);
                    GameObject.Find("Main Camera").GetComponent<GameController>().SendMessage("GameOverMessage", 3);

                }
            }
        }
    }

}
