/*
 * Collider kinds numbered from zero; Polygon is 3 here, unlike cpShapeType.
 */
using UnityEngine;

namespace PhyicsEngine
{
    /// <summary>
    /// 碰撞器类型
    /// </summary>
    public enum ColliderType
    {
        Circle,
        Segment,
        Box,
        Polygon
    }

}
