// Stand-in for the engine's physics, kept plain: bodies move by their velocity each fixed step (no
// gravity, no contacts); the host hands collisions and triggers on with GameObject.SendMessage.
using System.Linq;

namespace UnityEngine
{
    public enum CollisionDetectionMode { Discrete, Continuous }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f;
        public bool isKinematic;
        public bool useGravity = true;
        public Vector3 centerOfMass;
        public CollisionDetectionMode collisionDetectionMode;

        public void AddForce(Vector3 force) => velocity += force / mass * Engine.FrameTime;

        /// <summary>Pushes away from the blast, weaker with distance, the direction lifted by upwardsModifier.</summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
        {
            Vector3 from = explosionPosition - new Vector3(0, upwardsModifier, 0);
            float distance = Vector3.Distance(transform.position, explosionPosition);
            if (distance > explosionRadius) return;
            AddForce((transform.position - from).normalized * explosionForce * (1 - distance / explosionRadius));
        }
    }

    public class Collider : Component
    {
        /// <summary>A trigger is entered (OnTriggerEnter) rather than hit (OnCollisionEnter).</summary>
        public bool isTrigger;
    }

    public struct WheelHit
    {
        public Collider collider;
    }

    public class WheelCollider : Collider
    {
        public float steerAngle, motorTorque, brakeTorque, rpm;
        /// <summary>What the wheel stands on; the host sets it, null in the air.</summary>
        public Collider ground;

        public bool GetGroundHit(out WheelHit hit)
        {
            hit = new WheelHit { collider = ground };
            return ground;
        }
    }

    public struct ContactPoint
    {
        public Vector3 point, normal;
        public Collider thisCollider;
    }

    public class Collision
    {
        public Collider collider;
        public ContactPoint[] contacts;
        public GameObject gameObject => collider.gameObject;

        /// <summary>A hit of this object's own collider on another's, at a point with its normal.</summary>
        public Collision(Collider thisCollider, Collider other, Vector3 point, Vector3 normal)
        {
            collider = other;
            contacts = new[] { new ContactPoint { point = point, normal = normal, thisCollider = thisCollider } };
        }
    }

    public static class Physics
    {
        public static Collider[] OverlapSphere(Vector3 position, float radius) =>
            GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>())
                .Where(c => Vector3.Distance(c.transform.position, position) <= radius).ToArray();
    }
}
