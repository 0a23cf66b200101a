// Stand-in for Simple Waypoint System's splineMove: moves its object through the scene's waypoints in straight lines.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace SWS
{
    public class splineMove : MonoBehaviour
    {
        /// <summary>
        /// The real splineMove takes its points from a PathManager set in its pathContainer field
        /// and can follow a curved path. Here the points are just this plain list.
        /// </summary>
        public List<Vector3> waypoints = new List<Vector3>();
        public List<UnityEvent> events = new List<UnityEvent>();
        public float speed = 5f;
        public bool loop;
        public int startPoint;
        public int currentPoint;

        bool moving, paused;
        float resumeIn;

        // Puts the object at waypoint startPoint, fires its event and moves on.
        public void StartMove()
        {
            transform.position = waypoints[startPoint];
            currentPoint = startPoint;
            moving = true;
            paused = false;
            Reached(startPoint);
        }

        public void Pause(float seconds)
        {
            paused = true;
            resumeIn = seconds;
        }

        public void Resume() { paused = false; }

        public void Stop() { moving = false; }

        void Update()
        {
            if (!moving) return;
            if (paused)
            {
                if (resumeIn > 0f && (resumeIn -= Time.deltaTime) <= 0f) paused = false;
                return;
            }
            int next = currentPoint + 1;
            if (next >= waypoints.Count)
            {
                if (!loop) { moving = false; return; }
                next = 0;
            }
            Vector3 to = waypoints[next] - transform.position;
            float step = speed * Time.deltaTime;
            if (to.magnitude > step) { transform.position = transform.position + to * (step / to.magnitude); return; }
            transform.position = waypoints[next];
            currentPoint = next;
            Reached(next);
        }

        void Reached(int point)
        {
            if (point < events.Count) events[point].Invoke();
        }
    }
}
