namespace PhyicsEngine
{
    /// <summary>
    /// 只在每个step时运行一次的函数代理
    /// </summary>
    /// <param name="space"></param>
    /// <param name="key"></param>
    /// <param name="data"></param>
    public delegate void cpPostStepFunc(cpSpace space, object key, object data);
    /// <summary>
    /// Called for each shape found by a bounding-box query, with the caller's data.
    /// </summary>
    public delegate void cpSpaceBBQueryFunc(cpShape shape, object data);
    /// <summary>
    /// cpSpacePointQuery()回调代理
    /// </summary>
    public delegate void cpSpacePointQueryFunc(cpShape shape, cpVect point, float distance, cpVect gradient, object data);
    /// <summary>
    /// Called for each shape found by a shape query, along with the contact points of the overlap.
    /// </summary>
    public delegate void cpSpaceShapeQueryFunc(cpShape shape, cpContactPointSet points, object data);
}
