namespace PhyicsEngine
{
    /// <summary>
    /// 碰撞器滤波器标签(Item类碰撞器具有Item标签,以此类推)
    /// </summary>
    public enum cpShapeFilterMask
    {
        // 大管家标志位
        Scene = 1 << 0,

        // 道具碰撞器标志位
        Item = 1 << 1,

        // 玩家标志位
        player = 1 << 2,
    }

    /// <summary>
    /// 碰撞器类型
    /// </summary>
    public enum cpShapeType
    {
        // 圆形
        Circle = 0,

        // 线
        Segment = 1,

        // 多边形
        Polygon = NumShapes - 1,

        // 标志碰撞器个数
        NumShapes = 3
    }
}
