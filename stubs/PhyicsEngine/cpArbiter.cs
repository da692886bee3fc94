// Stand-in for the missing part of the 2D physics library: the arbiter (the pair state of two
// touching shapes). The stand-in solves no contacts, so only the type is kept, for the delegates
// in src/PhyicsEngine that name it.
namespace PhyicsEngine
{
    /// <summary>
    /// Pair of touching shapes; no state here.
    /// </summary>
    public class cpArbiter
    {
    }
}
