using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Match jobs on the test level: each seat's input, carried by the room's frames, drives its
/// player through GameCore.Step. Seat 0 is this client's player, in camp A at (-5, 0); seat 1 is
/// camp B at (5, 0).
/// </summary>
public class MatchTests
{
    private static readonly int None = 0, Attack = MatchLevel.Input(Vector2.zero, EInputAbiltySite.Attack);
    private static readonly int Super = MatchLevel.Input(Vector2.zero, EInputAbiltySite.Super);
    private static readonly int Left = MatchLevel.Input(Vector2.left), Right = MatchLevel.Input(Vector2.right);
    private static readonly int Up = MatchLevel.Input(Vector2.up), Down = MatchLevel.Input(Vector2.down);

    private static List<Bullet> Bullets
    {
        get { return EntityManager.Instance.Find<Bullet>(); }
    }

    [Fact]
    public void EachSeatMovesByItsOwnInput()
    {
        // Seat 1 is a bot, as the server fills a room, so the humans' seats are 0 and 2.
        using (MatchLevel m = MatchLevel.Start(new[] { 4, -3, 3 }))
        {
            Vector2 a = m.Player(0).Position, c = m.Player(2).Position;
            m.Play(10, Down, None, Right);
            Assert.Equal(0f, (new Vector2(a.x, a.y - 2.1f) - m.Player(0).Position).magnitude, 3);
            Assert.Equal(0f, (new Vector2(c.x + 2f, c.y) - m.Player(2).Position).magnitude, 3);
            Assert.Empty(m.Errors());
        }
    }

    [Fact]
    public void NormalSkillThrowsAHammerAtTheNearestEnemyThatStunsIt()
    {
        using (MatchLevel m = MatchLevel.Start(new[] { 4, 3 }))
        {
            m.Play(1, Attack);
            Assert.IsType<Bullet_Hammer>(Assert.Single(Bullets));
            Assert.Equal(EGameCamp.A, Bullets[0].Camp);
            Assert.True(m.PlayUntil(() => m.Player(1).CheckStatus(EEntityStatus.Stun), 1f));
            Assert.Empty(Bullets);
            m.Wait(1.6f);
            Assert.False(m.Player(1).CheckStatus(EEntityStatus.Stun));
            Assert.Empty(m.Errors());
        }
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    [InlineData(5)]
    public void SuperSkillOfEachHeroWithFullEnergy(int hero)
    {
        using (MatchLevel m = MatchLevel.Start(new[] { hero, 3 }))
        {
            GamePlayer me = m.Player(0), enemy = m.Player(1);
            // The enemy comes within 3 units, in line with the caster.
            m.Play(35, None, Left);
            Assert.True(me.isSuperSkillEnergyFull);
            m.Play(1, Super);
            Assert.Equal(0, me.SuperSkillEnergy);
            switch (hero)
            {
                case 1: // a shadow of the ninja, a bot of its camp, once the cast animation ends
                    m.Wait(1.2f);
                    GamePlayer shadow = EntityManager.Instance.Find<GamePlayer>().Find(p => p != me && p.RelationId == me.ID);
                    Assert.IsType<GameBot>(shadow);
                    Assert.Equal(EGameCamp.A, shadow.Camp);
                    break;
                case 2: // four rugby balls; the one thrown at the enemy stuns it and flies on
                    Assert.True(m.PlayUntil(() => enemy.CheckStatus(EEntityStatus.Stun), 2f));
                    Assert.Equal(4, Bullets.FindAll(b => b is Bullet_Rugby).Count);
                    break;
                case 3: // three hit points and a body to match
                    m.Wait(0.5f);
                    Assert.Equal(3, me.CurHp);
                    Assert.Equal(1.4f, me.Trans.localScale.x, 3);
                    break;
                case 4: // enemies in range become sheep
                    Assert.True(m.PlayUntil(() => enemy.CheckStatus(EEntityStatus.ChangeToSheep), 1f));
                    Assert.Equal("sheep_B_None", enemy.Skin.name);
                    break;
                case 5: // a thunder cloud that strikes the enemy
                    Assert.Single(EntityManager.Instance.Find<ThunderCloud>());
                    Assert.True(m.PlayUntil(() => enemy.CheckStatus(EEntityStatus.Stun), 4f));
                    break;
            }
            Assert.Empty(m.Errors());
        }
    }

    [Fact]
    public void ItemsArePickedUpByWalkingOverThemAndUsedFromTheirSlots()
    {
        using (MatchLevel m = MatchLevel.Start(new[] { 4, 3 }, (-5, -3, "Hammer"), (-5, -4, "Mine"), (-5, 3, "Shield"), (-5, 4, "Stealth")))
        {
            UIGame ui = (UIGame)UIManager.Instance.GetUI(EUIType.UIGame);
            GamePlayer me = m.Player(0);
            m.Wait(0.7f);
            m.Play(21, Down);
            Assert.Equal(2, me.Inventory.ListItem().Count);
            m.Play(1, MatchLevel.Input(ui.OnItemButtonPress_01));
            Assert.IsType<Bullet_Hammer>(Assert.Single(Bullets));
            m.Wait(0.6f);
            m.Play(1, MatchLevel.Input(ui.OnItemButtonPress_02));
            Assert.Contains(Bullets, b => b is Bullet_Mine && b.Camp == EGameCamp.A);
            Assert.Empty(me.Inventory.ListItem());

            m.Wait(0.6f);
            m.Play(40, Up);
            Assert.Equal(2, me.Inventory.ListItem().Count);
            m.Play(1, MatchLevel.Input(ui.OnItemButtonPress_01));
            Assert.True(me.CheckStatus(EEntityStatus.Shield));
            m.Wait(0.6f);
            m.Play(1, MatchLevel.Input(ui.OnItemButtonPress_02));
            Assert.True(me.CheckStatus(EEntityStatus.Stealth));
            Assert.Empty(me.Inventory.ListItem());
            Assert.Empty(m.Errors());
        }
    }

    [Fact]
    public void CapturingAPointLinksTheWalkwaysToItsSubPointAndEachLinkScores()
    {
        using (MatchLevel m = MatchLevel.Start(new[] { 4, 3 }))
        {
            // The cell above the point left empty, as a level may leave one (the minimap built
            // again for it, as the start builds it).
            m.Map.Data[m.Map.PosToIndex(MatchLevel.Point + Vector2.up)] = null;
            ((UIGame)UIManager.Instance.GetUI(EUIType.UIGame)).MipMap.Init();
            m.Play(24, Right);
            m.Play(15, Up);
            Assert.Equal(OccupyPoint.Status.Occupying, m.MainPoint.CurStatus);
            Assert.Equal("zhanling", m.Player(0).EmotionBar.GetComponentInChildren<UnityEngine.UI.Image>().sprite.name);
            m.Wait(1.1f);
            Assert.Equal(EGameCamp.A, m.MainPoint.GameCamp);
            Assert.Equal(EGameCamp.A, m.Sub.GameCamp);
            Assert.Equal(1, m.MainPoint.CurLevel);
            // One capture for the point and one for its sub point.
            Assert.Equal(2, m.Player(0).PlayerInfo.OccupySucceedCount);
            m.Wait(1f);
            Assert.All(m.Ways, w => Assert.Equal(EGameCamp.A, w.GameCamp));
            Assert.Equal(3, GameRuleCore.Instance.GameCampInfoDic[(int)EGameCamp.A].Score);
            Assert.Empty(m.Errors());
        }
    }

    [Fact]
    public void APlayerWithinReachOfTwoPointsCapturesTheFirst()
    {
        using (MatchLevel m = MatchLevel.Start(new[] { 4, 3 }))
        {
            // About 2 units from both the main point and its sub point.
            m.Play(33, Right);
            m.Play(15, Up);
            Assert.Equal(OccupyPoint.Status.Occupying, m.MainPoint.CurStatus);
            Assert.Empty(m.Errors());
        }
    }

    /// <summary>
    /// Seat 0 walks 2 units from its home, seat 2, its friend, to just below it; seat 1 comes within
    /// 3 units and stuns seat 0 with a hammer.
    /// </summary>
    private static void stunSeat0(MatchLevel m)
    {
        m.Play(10, Right, Left, Right);
        m.Play(5, None, Left, Down);
        m.Play(10, None, Left, None);
        m.Play(1, None, Attack, None);
        Assert.True(m.PlayUntil(() => m.Player(0).CheckStatus(EEntityStatus.Stun), 1f));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void StunnedPlayerDiesAtAnEnemysSecondTouchOrIsRescuedByAFriendsTouch(bool friendComes)
    {
        using (MatchLevel m = MatchLevel.Start(new[] { 4, 3, 4 }))
        {
            GamePlayer me = m.Player(0), enemy = m.Player(1), friend = m.Player(2);
            stunSeat0(m);
            if (friendComes)
            {
                Assert.True(m.PlayUntil(() => !me.CheckStatus(EEntityStatus.Stun), 0.5f, None, None, Up));
                Assert.False(me.CheckStatus(EEntityStatus.Dead));
                Assert.True(friend.RescureCoolingRatio > 0.9f);
            }
            else
            {
                Assert.True(m.PlayUntil(() => me.CheckStatus(EEntityStatus.Dead), 1.2f, None, Left, None));
                Assert.False(me.gameObject.activeSelf);
                Assert.Equal(1, enemy.PlayerInfo.KillingCount);
                Assert.Equal(1, me.PlayerInfo.DeathCount);
                // The respawn countdown goes once the player is back, though frames came in a batch.
                Assert.NotNull(GameObject.Find("SceneTip"));
                m.Wait(4f);
                Assert.False(me.CheckStatus(EEntityStatus.Dead));
                Assert.Null(GameObject.Find("SceneTip"));
            }
            Assert.Empty(m.Errors());
        }
    }

    [Fact]
    public void KilledPlayerRespawnsAtHomeWithTheRebirthBuff()
    {
        using (MatchLevel m = MatchLevel.Start(new[] { 4, 3, 4 }))
        {
            GamePlayer me = m.Player(0);
            stunSeat0(m);
            Assert.True(m.PlayUntil(() => me.CheckStatus(EEntityStatus.Dead), 1.2f, None, Left, None));
            m.Wait(2.8f);
            Assert.True(me.CheckStatus(EEntityStatus.Dead));
            Assert.True(m.PlayUntil(() => !me.CheckStatus(EEntityStatus.Dead), 0.5f));
            Assert.Equal(MatchLevel.SpawnA, me.Position);
            Assert.False(me.isTouchable());
            m.Wait(3.1f);
            Assert.True(me.isTouchable());
            Assert.True(me.gameObject.activeSelf);
            Assert.Empty(m.Errors());
        }
    }

    [Fact]
    public void ThunderCloudWhoseAttackClipHasNoLengthStrikesAgain()
    {
        using (MatchLevel m = MatchLevel.Start(new[] { 5, 3 }))
        {
            GamePlayer enemy = m.Player(1);
            m.Play(35, None, Left);
            m.Play(1, Super);
            // The cloud's art has an attack clip of no length.
            Spine.SkeletonData.PlaceholderDuration = 0f;
            try
            {
                Assert.True(m.PlayUntil(() => enemy.CheckStatus(EEntityStatus.Stun), 4f));
                Assert.True(m.PlayUntil(() => !enemy.CheckStatus(EEntityStatus.Stun), 3f));
                Assert.True(m.PlayUntil(() => enemy.CheckStatus(EEntityStatus.Stun), 4f));
            }
            finally
            {
                Spine.SkeletonData.PlaceholderDuration = 1f;
            }
            Assert.Empty(m.Errors());
        }
    }

    [Theory]
    [InlineData("Shield")]
    [InlineData("Stealth")]
    [InlineData("ChangeToSheep")]
    [InlineData("Rebirth")]
    public void EachBuffsEffect(string buff)
    {
        using (MatchLevel m = MatchLevel.Start(new[] { 4, 3 }))
        {
            GamePlayer me = m.Player(0), enemy = m.Player(1);
            m.Play(35, None, Left);
            switch (buff)
            {
                case "Shield": // absorbs one hit
                    me.AddBuff(buff);
                    m.Wait(0.5f);
                    m.Play(1, None, Attack);
                    m.Wait(1f);
                    Assert.False(me.CheckStatus(EEntityStatus.Stun));
                    Assert.False(me.CheckStatus(EEntityStatus.Shield));
                    m.Play(1, None, Attack);
                    Assert.True(m.PlayUntil(() => me.CheckStatus(EEntityStatus.Stun), 1f));
                    break;
                case "Stealth": // hidden from the enemy's side, and out of its touches' reach
                    enemy.AddBuff(buff);
                    Assert.False(enemy.gameObject.activeSelf);
                    m.Play(20, None, Left);
                    Assert.False(me.CheckStatus(EEntityStatus.Stun) || enemy.CheckStatus(EEntityStatus.Stun));
                    break;
                case "ChangeToSheep": // a slow sheep that stuns no one it touches; made a sheep again, it stays one
                    enemy.AddBuff(buff);
                    m.Wait(3f);
                    enemy.AddBuff(buff);
                    m.Wait(3f);
                    Assert.True(enemy.CheckStatus(EEntityStatus.ChangeToSheep));
                    Assert.Equal(enemy.Property.Speed * 0.7f, enemy.Speed, 3);
                    Assert.True(m.PlayUntil(() => enemy.CheckStatus(EEntityStatus.Stun), 2f, None, Left));
                    Assert.False(me.CheckStatus(EEntityStatus.Stun));
                    break;
                case "Rebirth": // while it lasts, hammers and touches pass the player by
                    me.AddBuff(buff);
                    m.Play(1, None, Attack);
                    m.Play(20, None, Left);
                    Assert.False(me.CheckStatus(EEntityStatus.Stun) || enemy.CheckStatus(EEntityStatus.Stun));
                    Assert.False(me.isTouchable());
                    m.Wait(2f);
                    Assert.True(me.isTouchable());
                    break;
            }
            Assert.Empty(m.Errors());
        }
    }

    [Theory]
    [InlineData(4, "Hammer", 1, 0)]
    [InlineData(2, "Rugby", 2, 4)]
    [InlineData(4, "Mine", 1, 0)]
    public void EachBulletStunsTheEnemiesItMeets(int hero, string bullet, int stunned, int flying)
    {
        // Two enemies in line, 3 and 5 units from seat 0; seat 2, its friend, keeps out of the way.
        using (MatchLevel m = MatchLevel.Start(new[] { hero, 3, 3, 3 }))
        {
            m.Play(25, None, Left, Down, Left);
            m.Play(10, None, Left, None, None);
            switch (bullet)
            {
                case "Hammer": // consumed by the first enemy it meets
                    m.Play(1, Attack);
                    m.Wait(1f);
                    break;
                case "Rugby": // flies through both
                    m.Play(1, Super);
                    m.Wait(1.5f);
                    break;
                case "Mine": // laid as the Mine item lays it; the enemies walk onto it
                    GameCore.Instance.AddBullet(bullet, m.Player(0));
                    m.Play(10, Up);
                    Assert.True(m.PlayUntil(() => Bullets.Count == 0, 2f, None, Left, None, Left));
                    break;
            }
            Assert.True(m.Player(1).CheckStatus(EEntityStatus.Stun));
            Assert.Equal(stunned, new[] { m.Player(1), m.Player(3) }.Count(p => p.CheckStatus(EEntityStatus.Stun)));
            Assert.Equal(flying, Bullets.Count);
            Assert.Empty(m.Errors());
        }
    }
}
