// Stand-in for the missing part of the 2D physics library: the group/category filter of shapes
// and queries.
namespace PhyicsEngine
{
    /// <summary>
    /// Two filters pass each other when they share no group other than NO_GROUP and each one's
    /// categories meet the other's mask.
    /// </summary>
    public struct cpShapeFilter
    {
        public int group;
        public int categories;
        public int mask;

        public cpShapeFilter(int group, int categories, int mask)
        {
            this.group = group;
            this.categories = categories;
            this.mask = mask;
        }

        public static bool Reject(cpShapeFilter a, cpShapeFilter b)
        {
            return (a.group != cp.NO_GROUP && a.group == b.group)
                || (a.categories & b.mask) == 0
                || (b.categories & a.mask) == 0;
        }
    }
}
