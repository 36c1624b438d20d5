// Stand-in for Simple Waypoint System (SWS): splineMove moves its object from waypoint to waypoint
// at speed units a second, each frame, until Stop().
using UnityEngine;

namespace SWS
{
    public class splineMove : MonoBehaviour
    {
        public Vector3[] waypoints = new Vector3[0];
        public float speed = 10;
        int next;
        bool stopped;

        void Update()
        {
            if (stopped || next >= waypoints.Length) return;
            Vector3 way = waypoints[next] - transform.position;
            float step = speed * Time.deltaTime;
            if (way.magnitude <= step) transform.position = waypoints[next++];
            else transform.position = transform.position + way / way.magnitude * step;
        }

        public void Stop() => stopped = true;
    }
}
