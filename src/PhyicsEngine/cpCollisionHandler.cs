/*
 * Collision callback signatures: begin and pre-solve return bool, post-solve and separate return
 * nothing, and each receives arbiter, space and user data.
 */
namespace PhyicsEngine
{
    /// <summary>
    /// 碰撞回调委托
    /// </summary>
    public delegate bool cpCollisionBeginFunc(cpArbiter arbiter, cpSpace space, object userData);
    public delegate void cpCollisionPostSolveFunc(cpArbiter arb, cpSpace space, object userData);
    public delegate bool cpCollisionPreSolveFunc(cpArbiter arbiter, cpSpace space, object userData);
    public delegate void cpCollisionSeparateFunc(cpArbiter arb, cpSpace space, object userData);
}
