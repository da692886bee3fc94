using UnityEngine;

namespace PhyicsEngine
{
    /// <summary>
    /// Puts a shape into the physics space while the object is enabled. The shape rides on the
    /// object's PhyicsRigidbody2D, or stays where the object stands when it has none. Sizes and
    /// offset are in world units.
    /// </summary>
    public class PhyicsCollider2D : MonoBehaviour
    {
        // Circle or Box
        [SerializeField]
        private ColliderType _colliderType = ColliderType.Circle;
        [SerializeField]
        private float _radius = 0.5f;
        [SerializeField]
        private Vector2 _size = Vector2.one;
        [SerializeField]
        private Vector2 _offset;
        // The shape's filter category: Scene for what blocks movement
        [SerializeField]
        private cpShapeFilterMask _collisionType = cpShapeFilterMask.Scene;

        private cpShape _shape;
        private cpSpace _space;

        public cpShapeFilterMask CollisionType
        {
            get { return _collisionType; }
        }

        /// <summary>
        /// Made on first use, so CPhysics.Init may come before OnEnable.
        /// </summary>
        public cpShape Collider2D
        {
            get
            {
                if (_shape == null)
                {
                    _shape = createShape();
                }
                return _shape;
            }
        }

        void OnEnable()
        {
            if (GetComponent<PhyicsRigidbody2D>() == null)
            {
                Collider2D.body.SetPosition(toPixels(transform.position));
            }
            _space = PhysicsWorld.Instance.Space;
            if (_space != null)
            {
                _space.AddShape(Collider2D);
            }
        }

        void OnDisable()
        {
            if (_space != null)
            {
                _space.RemoveShape(_shape);
                _space = null;
            }
        }

        private cpShape createShape()
        {
            PhyicsRigidbody2D rigidbody = GetComponent<PhyicsRigidbody2D>();
            cpBody body = rigidbody != null ? rigidbody.Rigidbody2D : new cpBody();
            cpVect offset = toPixels(_offset);
            cpShape shape;
            if (_colliderType == ColliderType.Box)
            {
                cpVect half = toPixels(_size * 0.5f);
                shape = new cpPolyShape(body, new cpVect[]
                {
                    offset + new cpVect(-half.x, -half.y),
                    offset + new cpVect(half.x, -half.y),
                    offset + new cpVect(half.x, half.y),
                    offset + new cpVect(-half.x, half.y)
                });
            }
            else
            {
                if (_colliderType != ColliderType.Circle)
                {
                    Debug.LogErrorFormat("{0}: collider type {1} is not supported, a circle is used", name, _colliderType);
                }
                shape = new cpCircleShape(body, _radius * PhysicsWorld.PixelsPerUnit, offset);
            }
            shape.filter = new cpShapeFilter(cp.NO_GROUP, (int)_collisionType, cp.ALL_CATEGORIES);
            return shape;
        }

        private static cpVect toPixels(Vector2 v)
        {
            return new cpVect(v.x * PhysicsWorld.PixelsPerUnit, v.y * PhysicsWorld.PixelsPerUnit);
        }
    }
}
