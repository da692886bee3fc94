// Stand-in for the missing part of the 2D physics library: one contact of a collision.
namespace PhyicsEngine
{
    /// <summary>
    /// Contact point as offsets from the centres of the two bodies, r1 on the first shape and r2
    /// on the second.
    /// </summary>
    public class cpContact
    {
        public cpVect r1, r2;

        public cpContact(cpVect r1, cpVect r2)
        {
            this.r1 = r1;
            this.r2 = r2;
        }
    }
}
