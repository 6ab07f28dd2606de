// Part of the engine stand-in: plain navigation, agents walking a straight line to their destination.
using System.Linq;

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        Vector3 m_Destination;
        bool m_HasPath;
        public float speed { get; set; } = 3.5f;
        public float angularSpeed { get; set; } = 120;
        public float stoppingDistance { get; set; }
        public bool isStopped { get; set; }
        public Vector3 velocity { get; set; }
        public Vector3 destination { get => m_Destination; set => SetDestination(value); }
        public bool SetDestination(Vector3 target) { m_Destination = target; m_HasPath = true; return true; }

        internal static void Step()
        {
            foreach (NavMeshAgent a in Host.Live<NavMeshAgent>())
            {
                if (!a.enabled || a.isStopped || !a.m_HasPath) { a.velocity = Vector3.zero; continue; }
                Vector3 to = a.m_Destination - a.transform.position;
                if (to.magnitude <= a.stoppingDistance || to.magnitude < 1e-4f) { a.velocity = Vector3.zero; continue; }
                Vector3 step = Vector3.MoveTowards(a.transform.position, a.m_Destination, a.speed * Time.deltaTime) - a.transform.position;
                a.velocity = Time.deltaTime > 0 ? step / Time.deltaTime : Vector3.zero;
                a.transform.position += step;
                Vector3 flat = new Vector3(to.x, 0, to.z);
                if (flat.sqrMagnitude > 1e-6f)
                    a.transform.rotation = Quaternion.RotateTowards(a.transform.rotation, Quaternion.LookRotation(flat), a.angularSpeed * Time.deltaTime);
            }
        }
    }
}
