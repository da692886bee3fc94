// Stand-in for the missing part of the 2D physics library: the space that holds bodies and
// shapes, steps the bodies and answers nearest-shape queries. It solves no contacts: callers clip
// velocities themselves in their velocity functions.
using System.Collections.Generic;

namespace PhyicsEngine
{
    /// <summary>
    /// Bodies and shapes in the order they were added, so every client steps them alike.
    /// </summary>
    public class cpSpace
    {
        private List<cpBody> _bodies = new List<cpBody>();
        private List<cpShape> _shapes = new List<cpShape>();
        private cpVect _gravity = new cpVect(0, 0);
        private float _damping = 1;

        public void AddBody(cpBody body)
        {
            _bodies.Add(body);
        }

        public void RemoveBody(cpBody body)
        {
            _bodies.Remove(body);
        }

        public void AddShape(cpShape shape)
        {
            _shapes.Add(shape);
        }

        public void RemoveShape(cpShape shape)
        {
            _shapes.Remove(shape);
        }

        /// <summary>
        /// Runs every body's velocity function, then every body's position function.
        /// </summary>
        public void Step(float dt)
        {
            cpBody[] bodies = _bodies.ToArray();
            for (int i = 0; i < bodies.Length; i++)
            {
                bodies[i].velocityFunc(_gravity, _damping, dt);
            }
            for (int i = 0; i < bodies.Length; i++)
            {
                bodies[i].positionFunc(dt);
            }
        }

        /// <summary>
        /// Shapes that pass the filter and lie closer than maxDistance to the point, nearest first,
        /// in queryInfo's array, which ends with null.
        /// </summary>
        public cpShape[] PointsQueryNearest(cpVect point, float maxDistance, cpShapeFilter filter, cpPointQueryInfoList queryInfo)
        {
            for (int i = 0; i < _shapes.Count; i++)
            {
                cpShape shape = _shapes[i];
                if (cpShapeFilter.Reject(shape.filter, filter))
                {
                    continue;
                }
                float distance = shape.PointDistance(point);
                if (distance < maxDistance)
                {
                    queryInfo.Add(shape, distance);
                }
            }
            return queryInfo.shapes;
        }
    }
}
