// Stand-in for the TargetWalker/FollowPath path-following scripts: a walker moves its object along a path's points.
using System;
using UnityEngine;

public class FollowPath : MonoBehaviour
{
    public Transform[] points = new Transform[0];
}

public class TargetWalker : MonoBehaviour
{
    public FollowPath m_pathController;
    public float speed = 2f;
    Action onEnd;
    int next;
    bool running;

    public void walker(Action callback) { onEnd = callback; }
    public void Run() { next = 0; running = true; }
    public void Stop() { running = false; }

    void Update()
    {
        if (!running || m_pathController == null) return;
        Transform[] pts = m_pathController.points;
        float step = speed * Time.deltaTime;
        while (next < pts.Length)
        {
            Vector3 pos = transform.position, target = pts[next].position;
            float d = Vector3.Distance(pos, target);
            if (d > step) { transform.position = Vector3.MoveTowards(pos, target, step); return; }
            transform.position = target;
            step -= d;
            next++;
        }
        running = false;
        if (onEnd != null) onEnd();
    }
}
