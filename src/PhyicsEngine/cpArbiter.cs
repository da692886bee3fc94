/*
 * Closest-point result for two colliders, plus the states a collision pair can hold.
 */
namespace PhyicsEngine
{
    public struct PointsDistance
    {
        // 距离最短时的A上的点
        public cpVect pointA;
        // 距离最短时的B上的点
        public cpVect pointB;
        // 两个碰撞体间最短距离
        public float distance;
    }

    /// <summary>
    /// Values start at one, so a zero-initialised state matches no member.
    /// </summary>
    public enum cpArbiterState
    {
        // 碰撞刚刚发生
        FirstCollision = 1,
        // 碰撞继续
        Normal = 2,
        // 虽然碰撞但是无视（例如接触到安全传送带的碰撞体）
        Ignore = 3,
        // 碰撞消失当中
        Cached = 4,
        // 碰撞接触面不正确(碰撞中某方被移动,或者被销毁?)
        Invalidated = 5
    }
}
