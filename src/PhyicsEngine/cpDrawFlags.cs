using System;

namespace PhyicsEngine
{
    /// <summary>
    /// 标记枚举
    /// </summary>
    [Flags]
    public enum cpDrawFlags
    {
        // 绘制空标志
        None = 1 << 0,

        // 绘制碰撞器轮廓
        Shapes = 1 << 1,

        // 绘制约束线
        Joints = 1 << 2,

        // 绘制碰撞点数据
        ContactPoints = 1 << 3,

        // 绘制碰撞包围盒
        BB = 1 << 4,

        // 显示全部数据（这个变量不在库里面应用）
        All = 1 << 10
    }
}
