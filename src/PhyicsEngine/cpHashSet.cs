/*
 * Predicate delegate taking an element and extra data, returning bool.
 */
namespace PhyicsEngine
{
    public delegate bool cpHashSetFilterFunc(object elt, object data);
}
