using UnityEngine;

/// <summary>
/// Follow camera: eases towards the point distance behind and height above its target and looks
/// at it.
/// </summary>
public class SmoothFollow : MonoBehaviour
{
    public Transform target;
    public float distance = 6f;
    public float height = 2.5f;

    public void SetTarget(Transform newTarget)
    {
        target = newTarget;
    }

    // After Update, so the camera sees where the target moved this frame.
    void LateUpdate()
    {
        if (target == null)
            return;

        Vector3 wanted = target.position - target.forward * distance + Vector3.up * height;
        transform.position = Vector3.Lerp(transform.position, wanted, Time.deltaTime * 3f);
        transform.LookAt(target.position);
    }
}
