// Stand-in for the missing part of the 2D physics library: joints between bodies. The game makes
// none, so only the type is kept, for the delegates in src/PhyicsEngine that name it.
namespace PhyicsEngine
{
    /// <summary>
    /// Joint between two bodies; no state here.
    /// </summary>
    public class cpConstraint
    {
    }
}
