// Stand-in for Unity's navigation agent (UnityEngine.AI): with no navigation mesh, the agent moves
// its object straight towards its destination each frame while enabled.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        Vector3 destination;
        bool moving;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            moving = true;
            return true;
        }

        public void Stop() { moving = false; }

        void Update()
        {
            if (!moving) return;
            Vector3 offset = destination - transform.position;
            float distance = offset.magnitude, step = speed * Time.deltaTime;
            if (distance <= stoppingDistance) return;
            transform.position += offset / distance * System.Math.Min(step, distance - stoppingDistance);
        }
    }
}
