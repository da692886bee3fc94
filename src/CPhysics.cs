/*
 * Links the entity to a physics body by installing custom velocity and position update callbacks.
 * Init must run first: it fetches the collider and body, hooks the callbacks and builds a filter
 * that queries only scene shapes. On each velocity step, nearby scene shapes are found and, for
 * each contact whose normal points along the entity's velocity, that part of the velocity is
 * removed, so the entity slides along walls instead of pushing into them. On each position step,
 * the entity's position is pushed into the body, integrated, and converted back to world units.
 */
using UnityEngine;
using System.Collections.Generic;
using PhyicsEngine;

public class CPhysics : ComponentBase
{
    private PhyicsRigidbody2D           _playerRigidBody;
    private PhyicsCollider2D            _playerCollider;
    private cpShapeFilter               _filter;
    private cpShape[]                   _nearestShapes;
    int                                 updateTick          = 1;
    cpPointQueryInfoList                _queryInfo          = new cpPointQueryInfoList();
    List<cpContact>                      _contactLst         = new List<cpContact>(100);

    public PhyicsRigidbody2D PlayerRigidBody
    {
        get { return _playerRigidBody; }
    }

    public PhyicsCollider2D PlayerCollider
    {
        get { return _playerCollider; }
    }

    public void Init()
    {
        _playerCollider                 = GetComponent<PhyicsCollider2D>();
        _playerRigidBody                 = GetComponent<PhyicsRigidbody2D>();
        _playerRigidBody.Rigidbody2D.SetPositionUpdateFunc( updatePosition );
        _playerRigidBody.Rigidbody2D.SetVelocityUpdateFunc( updateVelocity );
        // The filter uses no group, the collider's own collision type as its category, and a mask
        // of Scene shapes only.
        _filter                         = new cpShapeFilter( cp.NO_GROUP, (int)_playerCollider.CollisionType, (int)cpShapeFilterMask.Scene );
    }

    void updateVelocity( cpVect gravity, float damping, float dt )
    {
        _playerRigidBody.Rigidbody2D.UpdateVelocity(gravity, damping, dt);
        updateNearestShapes(); 
       
        // Starts from the entity's velocity in world units; at the end this value replaces the
        // body velocity that UpdateVelocity just computed.
        Vector2 velocity = Inst.Velocity;
        for( int i = 0; i < _nearestShapes.Length; i++ )
        {
            var shape = _nearestShapes[i];
            // A null entry marks the end of the query results.
            if( shape == null )
                break;

            _contactLst.Clear();
            var ps = _playerCollider.Collider2D.Collide( shape, ref _contactLst );
            for (int j = 0; j < ps.count; j++)
            {
                var start = new UnityEngine.Vector3(ps.points[j].pointA.x * PhysicsWorld.UnitsPerPixel, ps.points[j].pointA.y * PhysicsWorld.UnitsPerPixel);
                var direction = new UnityEngine.Vector3(ps.normal.x, ps.normal.y);
                // Draws each contact normal in the editor for 5 seconds.
                Debug.DrawRay(start, direction, Color.cyan, 5.0f);

                float dot = Vector2.Dot( velocity, direction.normalized );
                if( dot > 0 )
                {
                    // With velocity (3,0) and normal (1,0), dot is 3 and the velocity becomes
                    // (0,0); motion away from the shape (dot of zero or less) is left as is.
                    Vector2 projection = dot * direction;
                    velocity -= projection;
                }
            }
        }

        // Converts from world units back to the engine's pixel units.
        _playerRigidBody.Rigidbody2D.v.x = velocity.x * PhysicsWorld.PixelsPerUnit;
        _playerRigidBody.Rigidbody2D.v.y = velocity.y * PhysicsWorld.PixelsPerUnit;
    }

    void updatePosition( float dt )
    {
        // The entity position is pushed in first, so changes made to Position outside physics are
        // kept before integration.
        _playerRigidBody.SetPos( Inst.Position );
        _playerRigidBody.Rigidbody2D.UpdatePosition( dt );
        cpVect pos = _playerRigidBody.Rigidbody2D.GetPosition();
        Inst.Position = PhysicsHelper.ConvertToVct2(pos) * PhysicsWorld.UnitsPerPixel;
    }

    void updateNearestShapes()
    {
        cpVect pos = _playerRigidBody.Rigidbody2D.GetPosition();
        // Half of the collider's bounding-box width is used as the query radius.
        float width = (_playerCollider.Collider2D.bb.r - _playerCollider.Collider2D.bb.l);
        _queryInfo.Clear();
        _nearestShapes = Singleton<PhysicsWorld>.Instance.Space.PointsQueryNearest(pos, width / 2, _filter, _queryInfo);
    }
}
