namespace PhyicsEngine
{
    /// <summary>
    /// Holds the match's physics space from Init to Release (RoomCore calls both). The space
    /// works in pixels: PixelsPerUnit turns world units into pixels and UnitsPerPixel back.
    /// </summary>
    public class PhysicsWorld : Singleton<PhysicsWorld>
    {
        public const float PixelsPerUnit = 100f;
        public const float UnitsPerPixel = 1f / PixelsPerUnit;

        private cpSpace _space;

        /// <summary>
        /// Null outside a match; rigidbodies and colliders enabled then stay out of physics.
        /// </summary>
        public cpSpace Space
        {
            get { return _space; }
        }

        public void Init()
        {
            _space = new cpSpace();
        }

        public void Release()
        {
            _space = null;
        }
    }
}
