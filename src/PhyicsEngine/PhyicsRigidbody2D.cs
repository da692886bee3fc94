using UnityEngine;

namespace PhyicsEngine
{
    /// <summary>
    /// Puts a body into the physics space while the object is enabled, starting where the object
    /// stands. Colliders on the same object move with it.
    /// </summary>
    public class PhyicsRigidbody2D : MonoBehaviour
    {
        private cpBody _body;
        private cpSpace _space;

        /// <summary>
        /// Made on first use, so colliders can attach to it whatever the order of Awake.
        /// </summary>
        public cpBody Rigidbody2D
        {
            get
            {
                if (_body == null)
                {
                    _body = new cpBody();
                }
                return _body;
            }
        }

        /// <summary>
        /// Takes a position in world units.
        /// </summary>
        public void SetPos(Vector2 pos)
        {
            Rigidbody2D.SetPosition(new cpVect(pos.x * PhysicsWorld.PixelsPerUnit, pos.y * PhysicsWorld.PixelsPerUnit));
        }

        void OnEnable()
        {
            SetPos(transform.position);
            _space = PhysicsWorld.Instance.Space;
            if (_space != null)
            {
                _space.AddBody(Rigidbody2D);
            }
        }

        void OnDisable()
        {
            if (_space != null)
            {
                _space.RemoveBody(_body);
                _space = null;
            }
        }
    }
}
