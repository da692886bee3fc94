/*
 * Delegate type mapping an arbitrary object to a cpVect value.
 */
namespace PhyicsEngine
{
    public delegate cpVect cpBBTreeVelocityFunc(object obj);
}
