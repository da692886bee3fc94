using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Bots on the test level, seated with this client's idle player.</summary>
public class BotTests
{
    /// <summary>
    /// Seven seconds of a match with bots in every seat but this client's idle one: each bot leaves
    /// home, some bot takes an item and some bot captures a point. Returns where everyone ended and
    /// camp B's score.
    /// </summary>
    private static string play()
    {
        using (MatchLevel m = MatchLevel.Start(new[] { 4, -3, -4, -2, -5, -1 }, (-3, -3, "Hammer"), (3, -3, "Mine"), (0, -6, "Shield")))
        {
            int[] bots = { 1, 2, 3, 4, 5 };
            Vector2[] home = bots.Select(s => m.Player(s).Position).ToArray();
            bool[] moved = new bool[bots.Length];
            bool took = false;
            for (int half = 0; half < 14; half++)
            {
                m.Wait(0.5f);
                for (int i = 0; i < bots.Length; i++)
                    moved[i] |= (m.Player(bots[i]).Position - home[i]).magnitude > 1;
                took |= bots.Any(s => m.Player(s).Inventory.ListItem().Count > 0);
            }
            Assert.All(moved, Assert.True);
            Assert.True(took);
            Assert.Contains(bots, s => m.Player(s).PlayerInfo.OccupySucceedCount > 0);
            Assert.True(GameRuleCore.Instance.GameCampInfoDic[(int)EGameCamp.A].Score + GameRuleCore.Instance.GameCampInfoDic[(int)EGameCamp.B].Score > 0);
            Assert.Empty(m.Errors());
            return string.Join(" ", Enumerable.Range(0, 6).Select(s => m.Player(s).Position.ToString()))
                + " " + GameRuleCore.Instance.GameCampInfoDic[(int)EGameCamp.B].Score;
        }
    }

    [Fact]
    public void BotsMoveTakeItemsAndCapturePointsByThemselvesAndTheRoomKeyDecidesAll()
    {
        Assert.Equal(play(), play());
    }
}
