/*
 * Contract for objects exposing a readable and settable cpBB property named bb.
 */
namespace PhyicsEngine
{
    public interface IObjectBox
    {
        cpBB bb { get; set; }
    }
}
