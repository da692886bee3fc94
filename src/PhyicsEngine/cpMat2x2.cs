/*
 * Defines a 2×2 matrix with rows (a, b) and (c, d), and a Transform that multiplies it by a column
 * vector.
 */
using UnityEngine;

namespace PhyicsEngine
{
    public struct cpMat2x2
    {
		public float a, b, c, d;
        public cpMat2x2(float a, float b, float c, float d)
        {
            this.a = a;
            this.b = b;
            this.c = c;
            this.d = d;
        }
        /// <summary>
        /// Example: m = (1, 2, 3, 4) and v = (5, 6) give (5·1 + 6·2, 5·3 + 6·4) = (17, 39).
        /// </summary>
        public static cpVect Transform(cpMat2x2 m, cpVect v)
        {
        //参考: http://chipmunk-physics.net/release/ChipmunkLatest-Docs/#cpMat2x2-Transform
        return new cpVect( v.x*m.a + v.y*m.b,  v.x*m.c + v.y*m.d);
    }
    }
}
