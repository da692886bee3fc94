/*
 * Bootstraps the game when its object wakes. It registers a fresh state object for each game
 * status, initializes paths, networking, missions and sound, and fixes the frame rate. Start then
 * enters the Init status; Unity runs Awake before Start, so every status is registered before the
 * first change.
 */
using UnityEngine;

public class GameManager : SingletonUnity<GameManager> {

	// Use this for initialization
	
    void Awake() {
        SingletonUnity<GameStatusMachine>.Instance.AddStatus(EGameStatusEnum.Init, new InitStatus());
        SingletonUnity<GameStatusMachine>.Instance.AddStatus(EGameStatusEnum.MainMenu, new MainMenuStatus());
        SingletonUnity<GameStatusMachine>.Instance.AddStatus(EGameStatusEnum.Game, new GameStatus());
        // Game02 gets its own GameStatus instance, separate from the one registered under Game.
        SingletonUnity<GameStatusMachine>.Instance.AddStatus(EGameStatusEnum.Game02, new GameStatus());
        PathManager.Init();
        NetCore.Init();

        Singleton<MissionCore>.Instance.Init();
		SingletonUnity<SoundManager> .Instance.Init();

        Application.targetFrameRate = 60;
        Application.runInBackground = true;
    }

    public void Start() {
        SingletonUnity<GameStatusMachine>.Instance.ChangeStatus(EGameStatusEnum.Init);
	}

	// Update is called once per frame
	public void Update () {
	}

	public void OnApplicationQuit(){
	}
}
