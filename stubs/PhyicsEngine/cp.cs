// Stand-in for the missing part of the 2D physics library: its constants.
namespace PhyicsEngine
{
    /// <summary>
    /// Library-wide constants.
    /// </summary>
    public static class cp
    {
        /// <summary>
        /// Group 0 puts a shape in no group, so the group never rejects a pair.
        /// </summary>
        public const int NO_GROUP = 0;

        /// <summary>
        /// Every category bit set.
        /// </summary>
        public const int ALL_CATEGORIES = ~0;
    }
}
