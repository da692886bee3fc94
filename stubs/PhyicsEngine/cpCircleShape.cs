// Stand-in for the missing part of the 2D physics library: the circle shape.
namespace PhyicsEngine
{
    /// <summary>
    /// Circle of a radius around an offset from its body's position.
    /// </summary>
    public class cpCircleShape : cpShape
    {
        public float radius;
        private cpVect _offset;

        public cpCircleShape(cpBody body, float radius, cpVect offset) : base(body)
        {
            this.radius = radius;
            _offset = offset;
            CacheBB();
        }

        internal cpVect Center
        {
            get { return body.GetPosition() + _offset; }
        }

        internal override void CacheBB()
        {
            cpVect c = Center;
            bb = new cpBB(c.x - radius, c.y - radius, c.x + radius, c.y + radius);
        }

        internal override float PointDistance(cpVect p)
        {
            return cpVect.cpvlength(p - Center) - radius;
        }
    }
}
