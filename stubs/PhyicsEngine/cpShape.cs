// Stand-in for the missing part of the 2D physics library: the base of the collision shapes, with
// the point distance and the pairwise contact test (circles and convex polygons).
using System.Collections.Generic;

namespace PhyicsEngine
{
    /// <summary>
    /// Shape fixed to a body; its geometry is given relative to the body's position and its
    /// bounding box follows the body.
    /// </summary>
    public abstract class cpShape : IObjectBox
    {
        public cpBody body;
        public cpShapeFilter filter = new cpShapeFilter(cp.NO_GROUP, cp.ALL_CATEGORIES, cp.ALL_CATEGORIES);

        protected cpShape(cpBody body)
        {
            this.body = body;
            body.AddShape(this);
        }

        public cpBB bb { get; set; }

        internal abstract void CacheBB();

        /// <summary>
        /// Signed distance from a point to the shape's edge, negative inside.
        /// </summary>
        internal abstract float PointDistance(cpVect p);

        /// <summary>
        /// Contacts of this shape (A) with another (B): the normal points from A to B, each point
        /// gives the point on A, the point on B and their distance along the normal (negative when
        /// they overlap). No contacts for shapes of one body or shapes apart; each contact found is
        /// also added to the list.
        /// </summary>
        public cpContactPointSet Collide(cpShape other, ref List<cpContact> contacts)
        {
            cpContactPointSet set = new cpContactPointSet();
            set.points = new PointsDistance[0];
            if (other == null || other.body == body)
            {
                return set;
            }

            PointsDistance point;
            cpVect normal;
            bool touching;
            if (this is cpPolyShape && other is cpPolyShape)
            {
                touching = collidePolys((cpPolyShape)this, (cpPolyShape)other, out normal, out point);
            }
            else if (this is cpCircleShape)
            {
                touching = collideCircle((cpCircleShape)this, other, out normal, out point);
            }
            else
            {
                touching = collideCircle((cpCircleShape)other, this, out normal, out point);
                normal = -normal;
                cpVect a = point.pointA;
                point.pointA = point.pointB;
                point.pointB = a;
            }
            if (!touching)
            {
                return set;
            }

            set.count = 1;
            set.normal = normal;
            set.points = new PointsDistance[] { point };
            contacts.Add(new cpContact(point.pointA - body.GetPosition(), point.pointB - other.body.GetPosition()));
            return set;
        }

        /// <summary>
        /// Circle A against a circle or polygon B.
        /// </summary>
        private static bool collideCircle(cpCircleShape a, cpShape b, out cpVect normal, out PointsDistance point)
        {
            cpVect c = a.Center;
            cpVect onB;
            float centreDistance;
            cpCircleShape circle = b as cpCircleShape;
            if (circle != null)
            {
                cpVect delta = circle.Center - c;
                centreDistance = cpVect.cpvlength(delta);
                normal = centreDistance > 0 ? delta * (1 / centreDistance) : new cpVect(1, 0);
                onB = circle.Center - normal * circle.radius;
                centreDistance -= circle.radius;
            }
            else
            {
                cpVect edgeNormal;
                centreDistance = ((cpPolyShape)b).Closest(c, out onB, out edgeNormal);
                // Inside the polygon B lies behind the nearest edge, against its outward normal.
                normal = centreDistance > 0 ? (onB - c) * (1 / centreDistance) : -edgeNormal;
            }

            point.distance = centreDistance - a.radius;
            point.pointA = c + normal * a.radius;
            point.pointB = onB;
            return point.distance <= 0;
        }

        /// <summary>
        /// Separating axes: the edge normal of least overlap gives the normal and the deepest
        /// vertex of the other polygon gives the point.
        /// </summary>
        private static bool collidePolys(cpPolyShape a, cpPolyShape b, out cpVect normal, out PointsDistance point)
        {
            int deepA, deepB;
            int edgeA = a.LeastOverlap(b, out float sepA, out deepB);
            int edgeB = b.LeastOverlap(a, out float sepB, out deepA);
            point = new PointsDistance();
            if (sepA >= sepB)
            {
                normal = a.Normal(edgeA);
                point.pointB = b.Vertex(deepB);
                point.pointA = point.pointB - normal * sepA;
                point.distance = sepA;
            }
            else
            {
                normal = -b.Normal(edgeB);
                point.pointA = a.Vertex(deepA);
                point.pointB = point.pointA + normal * sepB;
                point.distance = sepB;
            }
            return point.distance <= 0;
        }
    }
}
