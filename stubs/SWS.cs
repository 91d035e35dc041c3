// Stand-in for the SWS waypoint path asset: a path is its waypoints, and a walker moves along them.
// EnterPassengerBus and ExitPassengerBus are the game's own additions to splineMove.
using UnityEngine;

namespace SWS
{
    public class PathManager : MonoBehaviour
    {
        public Transform[] waypoints;
    }

    public class splineMove : MonoBehaviour
    {
        public PathManager pathContainer;
        public bool reverse;
        public float speed = 2;
        int next = -1;      // index of the waypoint walked to, -1 while standing

        // Walks the path forward into the bus.
        public void EnterPassengerBus()
        {
            next = reverse ? pathContainer.waypoints.Length - 1 : 0;
        }

        // Walks the path back out of the bus.
        public void ExitPassengerBus()
        {
            reverse = true;
            EnterPassengerBus();
        }

        void Update()
        {
            if (next < 0)
            {
                return;
            }
            Vector3 target = pathContainer.waypoints[next].position;
            transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
            if (transform.position.Equals(target))
            {
                next = reverse ? next - 1 : next + 1;
                if (next >= pathContainer.waypoints.Length)
                {
                    next = -1;
                }
            }
        }
    }
}
