// Stand-in for Unity's physics, animation, audio, camera and canvas components: they hold what the
// scripts, the host or a test set. No physics simulation, sound or rendering.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity, centerOfMass;
        public bool useGravity = true, isKinematic;
    }

    public class Collider : Component
    {
    }

    public class WheelCollider : Collider
    {
        public float steerAngle, motorTorque, brakeTorque, rpm;
    }

    public struct WheelHit
    {
    }

    public class Collision
    {
        public ContactPoint[] contacts;
        public Vector3 relativeVelocity;
        public GameObject gameObject;
    }

    public struct ContactPoint
    {
        public Vector3 point;
        public Collider thisCollider;
    }

    public enum ConfigurableJointMotion
    {
        Locked,
        Limited,
        Free
    }

    public class ConfigurableJoint : Component
    {
        public ConfigurableJointMotion angularYMotion = ConfigurableJointMotion.Free;
    }

    public class AnimationState
    {
        public float speed = 1, time, length = 1;
    }

    /// <summary>
    /// Play records the clip played and its state's speed and time (where it starts); Play() plays
    /// the default clip, if any.
    /// </summary>
    public class Animation : Behaviour
    {
        public string clip, played;
        public float playedSpeed, playedTime;
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public AnimationState this[string name] => states.TryGetValue(name, out AnimationState state) ? state : states[name] = new AnimationState();

        public bool Play() => clip != null && Play(clip);

        public bool Play(string animation)
        {
            played = animation;
            playedSpeed = this[animation].speed;
            playedTime = this[animation].time;
            return true;
        }
    }

    public class AudioSource : Behaviour
    {
        public float minDistance = 1, dopplerLevel = 1, pitch = 1, volume = 1;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
    }

    public class Canvas : Behaviour
    {
    }

    public class Texture : Object
    {
    }
}
