using UnityEngine;

/// <summary>
/// Water trigger: sinks whatever enters and ends the game two seconds later.
/// </summary>
public class Drowned : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        // Stopping the follow camera keeps the view where the object went in rather than tracking
        // it down.
        GameObject.Find("Main Camera").GetComponent<SmoothFollow>().enabled = false;
        // Places the object 8 units below this trigger in world space, whatever object entered.
        other.transform.position = new Vector3(transform.position.x, transform.position.y -8f, transform.position.z);
        // The delay lets the player see the sinking before the game over screen.
        Invoke("sendMessageNow", 2f);

    }

    void sendMessageNow()
    {
        GameObject.Find("Main Camera").SendMessage("GameOverMessage", 3);
    }
}
