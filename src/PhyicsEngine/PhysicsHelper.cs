using UnityEngine;

namespace PhyicsEngine
{
    /// <summary>
    /// Conversions between the physics library's types and the engine's.
    /// </summary>
    public static class PhysicsHelper
    {
        /// <summary>
        /// Same numbers, no change of units.
        /// </summary>
        public static Vector2 ConvertToVct2(cpVect v)
        {
            return new Vector2(v.x, v.y);
        }
    }
}
