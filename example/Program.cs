// The host's part, as the engine would do it: makes the objects the start scene holds
// (GameManager, UIManager, InitCore wired to its UIInit), marks the Init scene active, then runs
// the frame loop with typed commands from standard input.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main()
    {
        SceneManager.SetActiveSceneName("Init");

        GameObject ui = new GameObject("UIManager");
        ui.AddComponent<DontDestory>();
        ui.AddComponent<UIManager>();
        UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UI/UIInit"), ui.transform, false);

        GameObject game = new GameObject("GameManager");
        game.AddComponent<DontDestory>();
        game.AddComponent<GameManager>();

        EngineCommands.Run(Console.In, Console.Out);
    }
}
