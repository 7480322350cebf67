// Stand-in for the Unity engine (not Unity's code): the components and types that the scripts use.
// They hold the values the scripts set and read; nothing is simulated or drawn.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component
    {
        Transform parentTransform;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        /// <summary>Setting the parent keeps the world position and rotation.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                var (worldPosition, worldRotation) = (position, rotation);
                parentTransform = value;
                (position, rotation) = (worldPosition, worldRotation);
            }
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 forward => rotation * new Vector3(0, 0, 1);
        public Vector3 right => rotation * new Vector3(1, 0, 0);
        public Vector3 up => rotation * Vector3.up;

        /// <summary>Turns forward towards the point, keeping up towards the world's up.</summary>
        public void LookAt(Vector3 worldPosition)
        {
            var d = worldPosition - position;
            if (d.magnitude == 0)
                return;
            rotation = Quaternion.Euler((float)(-Math.Asin(d.y / d.magnitude) / Mathf.Deg2Rad),
                (float)(Math.Atan2(d.x, d.z) / Mathf.Deg2Rad), 0);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle) =>
            localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);

        public bool IsChildOf(Transform other) => this == other || parent != null && parent.IsChildOf(other);
    }

    public class Rigidbody : Component
    {
        public Vector3 centerOfMass;
        public float mass = 1;
        public bool isKinematic;
    }

    public class Collider : Component { }

    public class WheelCollider : Collider
    {
        /// <summary>
        /// Here rpm is a plain field the host writes, unlike Unity, where it is read-only and comes
        /// from the physics; the torques and angle are only stored, never applied.
        /// </summary>
        public float steerAngle, motorTorque, brakeTorque;
        /// <summary>Set by the host: the wheel's turning speed.</summary>
        public float rpm;
    }

    public class CharacterController : Collider
    {
        public bool SimpleMove(Vector3 speed)
        {
            // Moves by the whole speed, y included, and always reports grounded, unlike Unity,
            // which ignores y, applies gravity and reports whether the controller is grounded.
            transform.position += speed * Time.deltaTime;
            return true;
        }
    }

    public class Collision
    {
        public ContactPoint[] contacts;
    }

    public struct ContactPoint
    {
        public Collider thisCollider, otherCollider;
    }

    public struct RaycastHit { }

    public struct Ray { }

    public class Animation : Behaviour
    {
        string playing;
        /// <summary>
        /// Once played, a name stays playing forever in this stub; in Unity a clip that is not
        /// looping stops when it ends.
        /// </summary>
        public bool isPlaying => playing != null;

        public void Play() => Play("default");

        public void Play(string animation) => playing = animation;

        public bool IsPlaying(string name) => playing == name;
    }

    public class AudioClip : Object { }

    public enum AudioRolloffMode { Logarithmic, Linear, Custom }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1;
        public bool loop;
        public AudioRolloffMode rolloffMode;

        public void PlayDelayed(float delay) { }
        public void PlayOneShot(AudioClip clip) { }
        public void Stop() { }
    }

    public class ParticleEmitter : Component
    {
        public bool emit;
    }

    public class Sprite : Object { }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
        /// <summary>The first enabled camera on an active object tagged MainCamera.</summary>
        public static Camera main => GameObject.scene.Where(o => o.tag == "MainCamera" && o.activeInHierarchy)
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public class PointerEventData { }
}
