/*
 * Delegate types for visiting a body's arbiters, shapes, constraints and components, and for
 * position and velocity updates, plus the body kinds.
 */
namespace PhyicsEngine
{
    public delegate void cpBodyArbiterIteratorFunc(cpArbiter arbiter, object data);
    public delegate void cpBodyComponentIteratorFunc(cpBody body, object data);
    public delegate void cpBodyConstraintIteratorFunc(cpConstraint constraint, object data);
    public delegate void cpBodyPositionFunc(float dt);
    public delegate void cpBodyShapeIteratorFunc(cpShape shape, object data);

    /// <summary>
    /// 刚体速度代理
    /// </summary>
    public delegate void cpBodyVelocityFunc(cpVect gravity, float damping, float dt);

    /// <summary>
    /// 刚体类型
    /// </summary>
    public enum cpBodyType
    {
        /// <summary>
        /// DYNAMIC is zero, so a default-initialised cpBodyType is DYNAMIC.
        /// </summary>
        DYNAMIC,
        KINEMATIC,
        STATIC
    };
}
