/*
 * Drives the game through scripted command lists that GameSession.Run executes against a fresh
 * data folder. Each test first logs in a new account and then walks a main-menu panel. The
 * returned transcript echoes every command as "> command", and After cuts it at those echoes, so
 * chained After calls step forward through the run. The tests check labelled fields that each
 * "show" printed, or check that a panel's name is absent once the panel is closed.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// The main menu's jobs, run as a user would: log in with a new account, open a panel, use it.
/// </summary>
public class MenuTests
{
    /// <summary>
    /// Builds the full script as login steps, then the test's steps, then "quit". For example,
    /// three extra steps give 5 + 3 + 1 = 9 entries, with "quit" at index 8.
    /// </summary>
    private static string RunAs(string name, params string[] more)
    {
        string[] login = { "click UIInit.OnBtnLoginClick", "wait 2", "type UILogin._input " + name, "click UILogin.OnBtnLoginClick", "wait 2" };
        string[] all = new string[login.Length + more.Length + 1];
        login.CopyTo(all, 0);
        more.CopyTo(all, login.Length);
        // "quit" is always the last entry, so the session ends after the test's own steps.
        all[all.Length - 1] = "quit";
        return GameSession.Run(GameSession.NewDataFolder(), all);
    }

    /// <summary>
    /// Returns the transcript from the first echo of the command onward, including the echo itself.
    /// If the command never appears, IndexOf gives -1 and Substring throws, which fails the test.
    /// </summary>
    private static string After(string output, string command)
    {
        return output.Substring(output.IndexOf("> " + command));
    }

    [Fact]
    public void HeroGalleryListsHeroesAndShowsTheChosenOnesDetail()
    {
        // Opens panel 9, shows the not-owned tab and then the all tab, selects the second hero and
        // opens its detail, selects the second skin, then closes everything and shows the menu.
        string output = RunAs("Hal", "click UIMainMenu.OpenUIPenal 9", "wait 1", "click UIHero.ClickPageButton 2", "show",
            "click UIHero.ClickPageButton 0", "show", "click UIHeroInfo#1.Select", "click UIHero.ShowDetail", "click UIHero.ChangeSpineAction",
            "show", "click UIHeroSkinInfo#1.Select", "show", "click UIHero.CloseDetail", "click UIHero.ClosePanel", "wait 0.5", "show");
        // Every hero is owned, so the not-owned tab lists none and the all tab lists the five again.
        string notOwned = After(output, "show"), all = After(notOwned, "click UIHero.ClickPageButton 0");
        // Only the listing between the first show and the next echoed click is checked, so later
        // listings do not count.
        Assert.DoesNotContain("heroNameText", notOwned.Substring(0, notOwned.IndexOf("> click")));
        // Counts hero rows in the all-tab listing, stopping before the card selection is echoed.
        Assert.Equal(5, Regex.Matches(all.Substring(0, all.IndexOf("> click UIHeroInfo")), "heroNameText: ").Count);
        // detail runs to the end of the transcript, so the asserts below match anything printed
        // from this show onward.
        string detail = After(all, "show");
        // The second skin replaces the detail avatar.
        Assert.Contains("gridder_02(Clone): <spine>", After(detail, "click UIHeroSkinInfo#1.Select"));
        Assert.Contains("heroNameText: 雷神", detail);
        Assert.Contains("detailStory: 球场上的明星，从不放过任何一次冲锋。", detail);
        Assert.Contains("detailSpecial: 四方传球:", detail);
        Assert.Contains("skinName: 冠军球手", detail);
        // The said line is one of three, so the pattern accepts any of them.
        Assert.Matches("sayWordText: (冲啊！|接球！|谁也挡不住我。)", detail);
        // closed holds only what the final show printed after the panels were closed.
        string closed = After(detail, "wait 0.5");
        Assert.Contains("[UIMainMenu]", closed);
        Assert.DoesNotContain("[UICharacter]", closed);
    }

    [Fact]
    public void RankListShowsTheServersRows()
    {
        // Panel 8 is opened, shown, closed and shown again.
        string output = RunAs("Ray", "click UIMainMenu.OpenUIPenal 8", "wait 1", "show", "click UIRankList.CloseRankWindow", "wait 0.5", "show");
        string rows = After(output, "show");
        Assert.Contains("[UIRank]", rows);
        // Wins and total must be digits and the nickname non-blank. The \s+ spans line breaks, so
        // the three fields appear in this order.
        Assert.Matches("won_match_count: 胜场 \\d+\\s+total_match_count: 场次 \\d+\\s+nickname: \\S", rows);
        Assert.DoesNotContain("[UIRank]", After(rows, "wait 0.5"));
    }

    [Fact]
    public void FinishedMissionsPayOnceAndUnfinishedOnesAreRefused()
    {
        // Rows: claimable login and share (the main menu's progress), then the two match missions.
        string output = RunAs("Meg", "click UIMainMenu.OpenUIPenal 12", "wait 1", "click UIMissionBase#2.OnClickToGetAward", "wait 1", "show",
            "click UIMissionBase#1.OnClickToGetAward", "wait 1", "show");
        // This first show follows the click on the third row, the first match mission, which must
        // not pay.
        string refused = After(output, "show");
        Assert.Contains("myMoney: 1000", refused);
        // Both claimable rows still carry the 领取 label in the listing before the next click.
        Assert.Equal(2, Regex.Matches(refused.Substring(0, refused.IndexOf("> click")), "buttonState: 领取").Count);
        // The server pays the share award only if the main menu's progress on mission 12 reached it.
        string paid = After(refused, "click UIMissionBase#1");
        // Claiming the second row raised the money from 1000 to 1050.
        Assert.Contains("myMoney: 1050", paid);
        // After payment, the share row is listed ahead of the login row.
        Assert.True(paid.IndexOf("missionName: 每日分享") < paid.IndexOf("missionName: 每日登录"));
    }

    [Fact]
    public void FeedbackNeedsTitleAndContent()
    {
        string output = RunAs("Fen", "click UIMainMenu.OpenUIPenal 15", "wait 1", "type UIFeedback.Title Bug", "click UIFeedback.CommitFeedback", "show",
            "type UIFeedback.Content The hammer sticks", "click UIFeedback.CommitFeedback", "wait 0.5", "show");
        // tip starts at the show after a commit with only a title filled in.
        string tip = After(output, "show");
        Assert.Contains("[UIFeedback]", tip);
        Assert.Contains("请输入标题和内容再发送哦^_^！", tip);
        // sent covers the output after the content is added and the form is committed again.
        string sent = After(tip, "wait 0.5");
        Assert.Contains("发送成功！感谢您给我们提意见！", sent);
        Assert.DoesNotContain("[UIFeedback]", sent);
    }

    [Fact]
    public void ChatSendsTheTypedLineAndShowsWhatComesBack()
    {
        string output = RunAs("Cat", "click UIMainMenu.OpenUIPenal 14", "wait 1", "type UITalk._input hello all", "click UITalk.SendMessage", "wait 1", "show");
        Assert.Contains("[UITalkWindow]", output);
        // The sent line comes back prefixed with the account's nickname.
        Assert.Contains("_msgText: Cat: hello all", output);
    }

    [Fact]
    public void ChosenHeroIsMatchedWithBotsAndTheGameStarts()
    {
        // Tries to start before choosing a hero, then picks the third card and starts. It shows
        // the screen after 3 seconds and again after 6 more.
        string output = RunAs("Gus", "click UIMainMenu.OnBtnEnterClick", "wait 1", "click UIChooseHero.ReadyToStartGame", "show",
            "click UIChoeseHeroCard#2.Select", "show", "click UIChooseHero.ReadyToStartGame", "wait 3", "show", "wait 6", "show");
        string chose = After(output, "show");
        Assert.Contains("请在左侧选择一个宝贝哦！", chose);
        // The countdown must read between 00:20 and 00:29.
        Assert.Matches("countdown: 倒计时  <color=\"white\">00:2\\d<", chose);
        Assert.Contains("heroName: 雷神", chose);
        // The third card's super name shows only after that card is selected.
        Assert.Contains("superName: 膨胀", After(chose, "click UIChoeseHeroCard#2"));
        string matching = After(chose, "wait 3");
        Assert.Contains("[UIMatching]", matching);
        Assert.Contains("playerName: Gus", matching);
        // At least one other player carries a name from the random-name table.
        Assert.Contains(((randomnameTabelScriptData)Resources.Load("Data/randomnameTabel")).List, n => matching.Contains("playerName: " + n.cn));
        // After the further 6 seconds, the game panel has replaced the matching panel.
        string game = After(matching, "wait 6");
        Assert.Contains("[UIGame]", game);
        Assert.DoesNotContain("[UIMatching]", game);
    }
}
