namespace PhyicsEngine
{
    /// <summary>
    /// 碰撞点信息集合
    /// </summary>
    public struct cpContactPointSet
    {
        // 碰撞点个数
        public int count;

        // 碰撞平面的法线（平行于最大距离的线）
        public cpVect normal;

        // 碰撞点信息（两个点是对应接触面上的点的世界座标）(distance数值0时,证明接触面是重合的)
        public PointsDistance[] points;
    }
}
