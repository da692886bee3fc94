// Stand-in for the missing part of the 2D physics library: an axis-aligned bounding box.
namespace PhyicsEngine
{
    /// <summary>
    /// Bounding box by its left, bottom, right and top edges, in pixels.
    /// </summary>
    public struct cpBB
    {
        public float l, b, r, t;

        public cpBB(float l, float b, float r, float t)
        {
            this.l = l;
            this.b = b;
            this.r = r;
            this.t = t;
        }
    }
}
