using UnityEngine;

public class AnimationLoop : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        // Called every frame, so the default clip restarts at once whenever it ends.
        transform.animation.Play();

	}
}
