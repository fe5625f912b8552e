// Stand-in for PuppetMaster's ragdoll types (RootMotion.Dynamics) and the demo controls that Pupette
// looks up (RootMotion.Demos): plain components whose callbacks and events the host or a test raises.
using System;
using UnityEngine;
using UnityEngine.Events;

namespace RootMotion.Dynamics
{
    public class PuppetMaster : MonoBehaviour
    {
        public float pinWeight = 1f;
        public float muscleWeight = 1f;
        public float muscleSpring, muscleDamper, pinDistanceFalloff, blendTime;
        public int solverIterationCount;
    }

    public class MuscleCollision
    {
        public Collision collision;
    }

    public class PuppetEvent
    {
        public UnityEvent unityEvent = new UnityEvent();
    }

    public class BehaviourPuppet : MonoBehaviour
    {
        public Action<MuscleCollision, float> OnCollisionImpulse;
        public Action<MuscleCollision> OnPostMuscleCollision;
        public PuppetEvent onLoseBalance = new PuppetEvent();
        public PuppetEvent onLoseBalanceFromPuppet = new PuppetEvent();
        public PuppetEvent onRegainBalance = new PuppetEvent();
        public PuppetEvent onGetUpProne = new PuppetEvent();
    }

    // On a muscle: hands the collisions the physics reports on to its mech's puppet, the contact speed as impulse.
    public class MuscleCollisionBroadcaster : MonoBehaviour
    {
        void OnCollisionEnter(Collision collision)
        {
            BehaviourPuppet puppet = transform.root.GetComponentInChildren<BehaviourPuppet>();
            MuscleCollision m = new MuscleCollision { collision = collision };
            puppet.OnPostMuscleCollision?.Invoke(m);
            puppet.OnCollisionImpulse?.Invoke(m, collision.relativeVelocity.magnitude);
        }

        public void Hit(float unPin, Vector3 force, Vector3 position) => Debug.Log("Hit " + name + " unpin " + unPin + " force " + force + " at " + position);
    }

    public class PropMelee : MonoBehaviour { }
}

namespace RootMotion.Demos
{
    public class UserControlThirdPerson : MonoBehaviour { }
    public class UserControlAI : MonoBehaviour { }
    public class CharacterPuppet : MonoBehaviour { }
}
