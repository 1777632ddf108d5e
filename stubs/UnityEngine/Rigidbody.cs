// Stand-in for the Unity engine's UnityEngine.Rigidbody, Joint and FixedJoint: a body's velocities
// and a joint's link, held as state; there is no physics simulation.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }

        public Vector3 angularVelocity { get; set; }

        public float maxAngularVelocity { get; set; } = 7f;
    }

    public class Joint : Component
    {
        public Rigidbody connectedBody { get; set; }
    }

    public class FixedJoint : Joint
    {
    }
}
