// Stand-in for the missing part of the 2D physics library: the convex polygon shape (boxes).
using System;

namespace PhyicsEngine
{
    /// <summary>
    /// Convex polygon given by its vertices counter-clockwise, relative to its body's position.
    /// </summary>
    public class cpPolyShape : cpShape
    {
        private cpVect[] _verts;
        private cpVect[] _normals;

        public cpPolyShape(cpBody body, cpVect[] verts) : base(body)
        {
            _verts = verts;
            _normals = new cpVect[verts.Length];
            for (int i = 0; i < verts.Length; i++)
            {
                cpVect edge = verts[(i + 1) % verts.Length] - verts[i];
                _normals[i] = new cpVect(edge.y, -edge.x) * (1 / cpVect.cpvlength(edge));
            }
            CacheBB();
        }

        internal cpVect Vertex(int i)
        {
            return body.GetPosition() + _verts[i];
        }

        /// <summary>
        /// Outward normal of the edge from vertex i to vertex i + 1.
        /// </summary>
        internal cpVect Normal(int i)
        {
            return _normals[i];
        }

        internal override void CacheBB()
        {
            cpBB box = new cpBB(float.MaxValue, float.MaxValue, float.MinValue, float.MinValue);
            for (int i = 0; i < _verts.Length; i++)
            {
                cpVect v = Vertex(i);
                box = new cpBB(Math.Min(box.l, v.x), Math.Min(box.b, v.y), Math.Max(box.r, v.x), Math.Max(box.t, v.y));
            }
            bb = box;
        }

        internal override float PointDistance(cpVect p)
        {
            cpVect closest, normal;
            return Closest(p, out closest, out normal);
        }

        /// <summary>
        /// Nearest point of the edge to p and the signed distance to it (negative inside), with the
        /// outward normal of the nearest edge.
        /// </summary>
        internal float Closest(cpVect p, out cpVect closest, out cpVect normal)
        {
            int edge = 0;
            float maxSeparation = float.MinValue;
            for (int i = 0; i < _verts.Length; i++)
            {
                float s = cpVect.cpvdot(_normals[i], p - Vertex(i));
                if (s > maxSeparation)
                {
                    maxSeparation = s;
                    edge = i;
                }
            }
            normal = _normals[edge];
            if (maxSeparation <= 0)
            {
                closest = p - normal * maxSeparation;
                return maxSeparation;
            }

            float best = float.MaxValue;
            closest = p;
            for (int i = 0; i < _verts.Length; i++)
            {
                cpVect a = Vertex(i);
                cpVect ab = Vertex((i + 1) % _verts.Length) - a;
                float t = Math.Max(0, Math.Min(1, cpVect.cpvdot(p - a, ab) / cpVect.cpvdot(ab, ab)));
                cpVect q = a + ab * t;
                float d = cpVect.cpvlength(p - q);
                if (d < best)
                {
                    best = d;
                    closest = q;
                    normal = _normals[i];
                }
            }
            return best;
        }

        /// <summary>
        /// The edge of this polygon along whose normal the other polygon reaches least far in:
        /// its separation (negative when overlapping) and the other's deepest vertex there.
        /// </summary>
        internal int LeastOverlap(cpPolyShape other, out float separation, out int deepest)
        {
            int edge = 0;
            separation = float.MinValue;
            deepest = 0;
            for (int i = 0; i < _verts.Length; i++)
            {
                float min = float.MaxValue;
                int minVertex = 0;
                for (int j = 0; j < other._verts.Length; j++)
                {
                    float s = cpVect.cpvdot(_normals[i], other.Vertex(j) - Vertex(i));
                    if (s < min)
                    {
                        min = s;
                        minVertex = j;
                    }
                }
                if (min > separation)
                {
                    separation = min;
                    edge = i;
                    deepest = minVertex;
                }
            }
            return edge;
        }
    }
}
