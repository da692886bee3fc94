// Stand-in for the missing part of the 2D physics library: a rigid body without rotation, mass or
// forces, stepped through its velocity and position functions.
using System.Collections.Generic;

namespace PhyicsEngine
{
    /// <summary>
    /// Body at a position p (pixels) with velocity v (pixels per second). The space calls the
    /// velocity function and then the position function each step; by default these are
    /// UpdateVelocity and UpdatePosition, and a replacement may call them itself.
    /// </summary>
    public class cpBody
    {
        public cpVect v;

        private cpVect _p;
        internal cpBodyVelocityFunc velocityFunc;
        internal cpBodyPositionFunc positionFunc;
        private List<cpShape> _shapes = new List<cpShape>();

        public cpBody()
        {
            velocityFunc = UpdateVelocity;
            positionFunc = UpdatePosition;
        }

        public cpVect GetPosition()
        {
            return _p;
        }

        /// <summary>
        /// Moves the body and the bounding boxes of its shapes with it.
        /// </summary>
        public void SetPosition(cpVect pos)
        {
            _p = pos;
            for (int i = 0; i < _shapes.Count; i++)
            {
                _shapes[i].CacheBB();
            }
        }

        public void SetVelocityUpdateFunc(cpBodyVelocityFunc func)
        {
            velocityFunc = func;
        }

        public void SetPositionUpdateFunc(cpBodyPositionFunc func)
        {
            positionFunc = func;
        }

        /// <summary>
        /// No forces act on the body: the velocity is damped and gravity added.
        /// </summary>
        public void UpdateVelocity(cpVect gravity, float damping, float dt)
        {
            v = v * damping + gravity * dt;
        }

        public void UpdatePosition(float dt)
        {
            SetPosition(_p + v * dt);
        }

        internal void AddShape(cpShape shape)
        {
            _shapes.Add(shape);
        }
    }
}
