// Stand-in for the RAIN AI asset (RAIN.Core): a RAINAgent component holds an Agent,
// hands it to the AI behaviours placed on its object and children when it starts, and asks them to
// act each frame; Agent.Move(dt) walks the agent's body toward its target at its speed.

using UnityEngine;

namespace RAIN.Core
{
    /// <summary>An AI behaviour component: set up once with its agent, then asked to act each frame.</summary>
    public abstract class AIBehavior : MonoBehaviour
    {
        /// <summary>Called once by the agent's RAINAgent when it starts.</summary>
        public abstract void InitBehavior(Agent actor);

        /// <summary>Called each frame by the agent's RAINAgent; true when the behaviour is still running.</summary>
        public abstract bool Act(Agent actor, float deltaTime);

        /// <summary>The engine's per-frame call, for behaviours that want one.</summary>
        public virtual void Update()
        {
        }
    }

    /// <summary>An AI agent: the body it moves and where it goes.</summary>
    public class Agent
    {
        /// <summary>The body the agent moves.</summary>
        public GameObject avatar;

        /// <summary>An object to walk toward; when unset, targetPosition is used if it is set.</summary>
        public Transform target;

        /// <summary>A place to walk toward when no target object is set.</summary>
        public Vector3? targetPosition;

        /// <summary>Walking speed, in units a second.</summary>
        public float speed = 1f;

        public Agent()
        {
        }

        public Agent(GameObject avatar)
        {
            this.avatar = avatar;
        }

        /// <summary>Moves the body toward the target by speed * deltaTime, stopping on it.</summary>
        public void Move(float deltaTime)
        {
            if (!avatar)
            {
                return;
            }
            Vector3 destination;
            if (target)
            {
                destination = target.position;
            }
            else if (targetPosition.HasValue)
            {
                destination = targetPosition.Value;
            }
            else
            {
                return;
            }
            Transform body = avatar.transform;
            body.position = Vector3.MoveTowards(body.position, destination, speed * deltaTime);
        }
    }

    /// <summary>The component that carries an Agent and drives the AI behaviours below it.</summary>
    public class RAINAgent : MonoBehaviour
    {
        public Agent Agent;

        public RAINAgent()
        {
            Agent = new Agent();
        }

        public void Start()
        {
            if (Agent == null)
            {
                Agent = new Agent();
            }
            if (!Agent.avatar)
            {
                Agent.avatar = gameObject;
            }
            foreach (Component component in GetComponentsInChildren(typeof(AIBehavior)))
            {
                ((AIBehavior)component).InitBehavior(Agent);
            }
        }

        public void Update()
        {
            foreach (Component component in GetComponentsInChildren(typeof(AIBehavior)))
            {
                AIBehavior behavior = (AIBehavior)component;
                if (behavior.enabled)
                {
                    behavior.Act(Agent, Time.deltaTime);
                }
            }
        }
    }
}
