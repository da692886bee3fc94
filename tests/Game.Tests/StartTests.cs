/*
 * Runs the program through GameSession with typed commands and checks the printed screens for
 * start-up, server choice, account creation, nickname checks and clearing saved data. Tests that
 * reuse one data folder across runs show what persists between starts. Then joins the shared Login
 * script with each test's steps.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Start-up and login, run as a user would: the program with typed commands against the server
/// stand-in.
/// </summary>
public class StartTests
{
    /// <summary>
    /// Clicks the start button, waits 3 seconds and prints the screen. It serves as a prefix and as
    /// a complete second-run script.
    /// </summary>
    private static readonly string[] Login = { "click UIInit.OnBtnLoginClick", "wait 3", "show" };

    /// <summary>
    /// Concatenates the two scripts in order, without appending "quit".
    /// </summary>
    private static string[] Then(string[] first, params string[] more)
    {
        string[] all = new string[first.Length + more.Length];
        first.CopyTo(all, 0);
        more.CopyTo(all, first.Length);
        return all;
    }

    [Fact]
    public void StartShowsTheVersionAndTheTwoServers()
    {
        string output = GameSession.Run(GameSession.NewDataFolder(), "show");
        Assert.Contains("version: Version:1.0.0", output);
        Assert.Contains("<dropdown 0 of [外网, 内网]>", output);
    }

    [Fact]
    public void ChosenServerIsTheOneAsked()
    {
        // The second server must be listening on 7711 before the run chooses it.
        GameSession.EnsureServer(7711, 7712);
        // Typing 1 into the dropdown and then firing its change handler selects the second entry.
        string output = GameSession.Run(GameSession.NewDataFolder(), Then(new[] { "type UIInit._dropDown 1", "click UIInit.OnDropDownValue" }, Login));
        Assert.Contains("port : 7711", output);
        Assert.DoesNotContain("port : 7701", output);
        Assert.Contains("[UILogin]", output);
    }

    [Fact]
    public void NewAccountGetsTheNicknameScreenAndIsKnownOnTheNextStart()
    {
        string data = GameSession.NewDataFolder();
        // The same data folder is passed to both runs, so the second start sees the account the
        // first one made.
        string first = GameSession.Run(data, Then(Login, "type UILogin._input Ann", "click UILogin.OnBtnLoginClick", "wait 2", "show"));
        Assert.Contains("[UILogin]", first);
        Assert.Contains("userName: Ann", first);

        string second = GameSession.Run(data, Login);
        Assert.DoesNotContain("[UILogin]", second);
        Assert.Contains("[UIMainMenu]", second);
        Assert.Contains("userName: Ann", second);
    }

    [Fact]
    public void EmptyNicknameIsRefusedAndANameOpensTheMainMenuWithTheMoney()
    {
        // Clicks login with no name, then types Bob and a non-numeric fps value "abc". Login still
        // reaches the main menu.
        string output = GameSession.Run(GameSession.NewDataFolder(), Then(Login,
            "click UILogin.OnBtnLoginClick", "show",
            "type UILogin._input Bob", "type UILogin._input_fps abc", "click UILogin.OnBtnLoginClick", "wait 2", "show"));
        int tip = output.IndexOf("您还没有给自己取名字哦！");
        Assert.True(tip > 0);
        // The login panel must appear within the 300 characters before the tip. For example, a tip
        // at 120 clamps the start to 0.
        Assert.Contains("[UILogin]", output.Substring(tip - 300 > 0 ? tip - 300 : 0, 300));
        Assert.Contains("userName: Bob", output);
        Assert.Contains("userMoney: 1000", output);
    }

    [Fact]
    public void ClearedLocalDataStartsANewAccount()
    {
        string data = GameSession.NewDataFolder();
        // Clearing save data from the main menu makes the next start ask for a nickname again.
        GameSession.Run(data, Then(Login, "type UILogin._input Cid", "click UILogin.OnBtnLoginClick", "wait 2", "click UIMainMenu.ClearSaveData"));
        Assert.Contains("[UILogin]", GameSession.Run(data, Login));

        GameSession.Run(data, Then(Login, "type UILogin._input Dee", "click UILogin.OnBtnLoginClick", "wait 2"));
        // ClearLocalData is clicked on the start screen before Login in the same run, and it also
        // resets the account.
        Assert.Contains("[UILogin]", GameSession.Run(data, Then(new[] { "click UIInit.ClearLocalData" }, Login)));
    }
}
