namespace PhyicsEngine
{
    /// <summary>
    /// 用于在 cpSpatialIndex 查询两个对象是否相撞
    /// </summary>
    public delegate ulong cpSpatialIndexQueryFunc(object obj1, object obj2, ulong collideID, object data);
    /// <summary>
    /// 用于在cpSpatialIndexSegmentQuery中测试两个对象是否相撞的函数。返回形状线段的相交，其中t是在[0,1]范围内的比例，如果你指定1.0线的末端，如果他们不相交则返回1.0。
    /// </summary>
    public delegate float cpSpatialIndexSegmentQueryFunc(object obj1, object obj2, object data);
}
