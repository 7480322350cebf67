/*
 * Each frame, turns this object toward the target without tilting it up or down.
 */
using UnityEngine;

public class ArrowLook : MonoBehaviour {

	private Vector3 parkingPosition;
	public Transform target;

	private Vector3 pos;

	void Start () {
	
	}

	void Update () {
		pos = target.position;
		// Matching heights keeps the look direction level.
		pos.y = transform.position.y;
		transform.LookAt (pos);
	}
}
