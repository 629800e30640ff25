// Small working replacement for SWS (Simple Waypoint System), written for this game from the way its
// scripts call it: paths of waypoints listed by name, and movers that ride them on scaled time and
// fire the event that the scene wired to each waypoint they reach.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SWS
{
    public static class WaypointManager
    {
        public static readonly Dictionary<string, PathManager> Paths = new Dictionary<string, PathManager>();
    }

    public class PathManager : MonoBehaviour
    {
        public Vector3[] waypoints = new Vector3[0];

        void Awake() => WaypointManager.Paths[name] = this;
    }

    public class splineMove : MonoBehaviour
    {
        public PathManager pathContainer;
        public float speed;
        public bool moveToPath;
        // events[i] runs when the mover reaches waypoint i.
        public List<Action> events = new List<Action>();

        PathManager current;
        int next;

        public int waypoint => next - 1;

        public void SetPath(PathManager path)
        {
            pathContainer = path;
            StartPath();
        }

        public void ChangeSpeed(float value) => speed = value;

        void StartPath()
        {
            current = pathContainer;
            next = 0;
            if (!moveToPath) transform.position = current.waypoints[0];
            Move(0);
        }

        void Update()
        {
            if (pathContainer != current && pathContainer) StartPath();
            else if (current) Move(speed * Time.deltaTime);
        }

        /// <summary>
        /// Goes in straight lines between waypoints, where SWS's splineMove can also follow a curve
        /// through them.
        /// </summary>
        void Move(float step)
        {
            var path = current;
            while (path == current && next < path.waypoints.Length)
            {
                var to = path.waypoints[next] - transform.position;
                if (to.magnitude > step)
                {
                    transform.position += to * (step / to.magnitude);
                    return;
                }
                transform.position = path.waypoints[next];
                step -= to.magnitude;
                if (next < events.Count) events[next++]?.Invoke();
                else next++;
            }
        }
    }
}
