using System.Reflection;
using PhyicsEngine;
using UnityEngine;
using Xunit;

public class PhysicsTests
{
    private static PhyicsCollider2D Collider(GameObject go, ColliderType type, cpShapeFilterMask collisionType)
    {
        // Fields are set while the object is inactive, as a prefab's values are set before OnEnable.
        go.SetActive(false);
        PhyicsCollider2D collider = go.AddComponent<PhyicsCollider2D>();
        BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
        typeof(PhyicsCollider2D).GetField("_colliderType", flags).SetValue(collider, type);
        typeof(PhyicsCollider2D).GetField("_collisionType", flags).SetValue(collider, collisionType);
        return collider;
    }

    [Fact]
    public void PlayerPushedIntoAWallOfTilesSlidesAlongItAndDoesNotPassThrough()
    {
        EngineLoop.Reset();
        PhysicsWorld.Instance.Init();
        for (int i = 0; i < 6; i++)
        {
            GameObject tile = new GameObject("Obstacle");
            tile.transform.position = new Vector3(i - 2.5f, 0, 0);
            Collider(tile, ColliderType.Box, cpShapeFilterMask.Scene);
            tile.SetActive(true);
        }

        GameObject player = new GameObject("Player");
        player.transform.position = new Vector3(-2, 1.2f, 0);
        Entity entity = player.AddComponent<Entity>();
        player.AddComponent<PhyicsRigidbody2D>();
        Collider(player, ColliderType.Circle, cpShapeFilterMask.Item);
        player.SetActive(true);
        player.AddComponent<CPhysics>().Init();
        entity.Position = new Vector2(-2, 1.2f);

        // Down and to the right at 3 units a second, stepped at 15 FPS as GameCore.Step does.
        entity.Velocity = new Vector2(3, -3);
        float lowest = entity.Position.y;
        for (int i = 0; i < 20; i++)
        {
            PhysicsWorld.Instance.Space.Step(1 / 15f);
            lowest = Mathf.Min(lowest, entity.Position.y);
        }

        // The tiles' top is at 0.5 and the radius 0.5: at most one step (0.2) sinks in.
        Assert.True(lowest >= 0.8f - 0.001f, "lowest y " + lowest);
        Assert.True(entity.Position.x > 1.5f, "x " + entity.Position.x);
        PhysicsWorld.Instance.Release();
    }
}
