// Stand-in for the missing part of the 2D physics library: a 2D vector in pixels.
using System;

namespace PhyicsEngine
{
    /// <summary>
    /// 2D vector with the few operations the stand-in's geometry needs.
    /// </summary>
    public struct cpVect
    {
        public float x, y;

        public cpVect(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static cpVect operator +(cpVect a, cpVect b) { return new cpVect(a.x + b.x, a.y + b.y); }
        public static cpVect operator -(cpVect a, cpVect b) { return new cpVect(a.x - b.x, a.y - b.y); }
        public static cpVect operator -(cpVect a) { return new cpVect(-a.x, -a.y); }
        public static cpVect operator *(cpVect a, float s) { return new cpVect(a.x * s, a.y * s); }

        public static float cpvdot(cpVect a, cpVect b)
        {
            return a.x * b.x + a.y * b.y;
        }

        public static float cpvlength(cpVect v)
        {
            return (float)Math.Sqrt(cpvdot(v, v));
        }
    }
}
