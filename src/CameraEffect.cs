/*
 * Drifts this object at 0.2 units per second and every 4 seconds moves its direction through
 * right, left, down and up in a cycle, picking a random sprite at each change. Direction starts a
 * new copy of itself after each change, so the cycle lasts as long as the object.
 */
using UnityEngine;
using System.Collections;

public class CameraEffect : MonoBehaviour {
    int effectnumber;
    Vector3 direction;
    public SpriteRenderer sr;
    public Sprite[] sprites;
    // Use this for initialization
	void Start () {
            StartCoroutine(Direction());
            direction = transform.right;
            effectnumber = 0;
            // Random.Range with int arguments excludes the upper bound, so only sprites 0 to 3 are
            // used and the array needs at least four entries.
            sr.sprite = sprites[Random.Range(0,4)];
	
	}

    // Update is called once per frame
    void Update()
    {
        if (sr == null)
            return;
        transform.position += direction * 0.2f * Time.deltaTime;
	
	}

    IEnumerator Direction()
    {
        // change every 4 seconds
        yield return new WaitForSeconds(4);
        // effectnumber cycles 0, 1, 2, 3, 0; starting from 0, the first change after 4 seconds
        // sets 1, which moves the object left.
        if (effectnumber == 3)
        {
            effectnumber = 0;
        }
        else
        {
            effectnumber = effectnumber + 1;
        }
        switch (effectnumber)
        {

            case 0:
                direction = transform.right;
                sr.sprite = sprites[Random.Range(0, 4)];
                break;

                
            case 1:
                direction = -transform.right;
                sr.sprite = sprites[Random.Range(0, 4)];
                break;
                
            case 2:
                direction = -transform.up;
                sr.sprite = sprites[Random.Range(0, 4)];
                break;
            case 3:
                direction = transform.up;
                sr.sprite = sprites[Random.Range(0, 4)];
                break;
        }
        // Starting a fresh coroutine here chains the next 4-second wait.
        StartCoroutine(Direction());
    }
}
