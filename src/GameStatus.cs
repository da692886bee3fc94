/*
 * Game-session state that sets up and tears down a match. Init waits on the base Status.Init,
 * creates object pools and preloads assets by numeric id, then tells RoomCore and GameCore to
 * prepare the game. OnExit exits the room, releases the game cores, clears their singletons and
 * frees every pooled object. DecideSceneName picks the match scene, with a fixed scene for
 * accounts that have no matches yet. The pools, preloads and cores set up in Init are meant to
 * stay in place until OnExit clears them.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;


public class GameStatus : Status
{
    public GameStatus()
    {
    }

    public override System.Collections.IEnumerator Init()
    {
        yield return base.Init();

        // Each call creates a pool of the given size for one asset id. Sizes differ per id, from
        // 85 instances for id 6000 down to 1 for ids 2010 and 2011.
        LoaderBase.CreatePooledObj(5037, 5);
        LoaderBase.CreatePooledObj(5032, 5);
        LoaderBase.CreatePooledObj(5033, 5);

        LoaderBase.CreatePooledObj(10003, 5);

        LoaderBase.CreatePooledObj(9010, 5);
        LoaderBase.CreatePooledObj(9015, 5);
        LoaderBase.CreatePooledObj(9003, 5);

        LoaderBase.CreatePooledObj(5027, 20);
        LoaderBase.CreatePooledObj(5028, 20);
        LoaderBase.CreatePooledObj(5029, 20);
        LoaderBase.CreatePooledObj(5030, 3);
        LoaderBase.CreatePooledObj(5031, 3);

        LoaderBase.CreatePooledObj(6000, 85);

        LoaderBase.CreatePooledObj(5023, 35);
        LoaderBase.CreatePooledObj(5024, 10);

        LoaderBase.CreatePooledObj(5013, 60);
        LoaderBase.CreatePooledObj(5001, 10);
        LoaderBase.CreatePooledObj(5011, 10);
        LoaderBase.CreatePooledObj(5012, 10);
        LoaderBase.CreatePooledObj(5002, 10);
        LoaderBase.CreatePooledObj(5004, 10);

        LoaderBase.CreatePooledObj(5010, 30);
        LoaderBase.CreatePooledObj(5021, 5);
        LoaderBase.CreatePooledObj(5022, 5);

        LoaderBase.CreatePooledObj(6003, 8);
        LoaderBase.CreatePooledObj(6004, 8);
        LoaderBase.CreatePooledObj(6005, 8);
        LoaderBase.CreatePooledObj(6006, 8);

        LoaderBase.CreatePooledObj(10002, 5);
        LoaderBase.CreatePooledObj(10000, 5);
        LoaderBase.CreatePooledObj(10001, 5);

        LoaderBase.CreatePooledObj(2010, 1);
        LoaderBase.CreatePooledObj(2011, 1);

        LoaderBase.CreatePooledObj(5014, 30);
        LoaderBase.CreatePooledObj(5015, 10);
        LoaderBase.CreatePooledObj(5025, 10);
        LoaderBase.CreatePooledObj(5034, 25);
        LoaderBase.CreatePooledObj(5035, 10);
        LoaderBase.CreatePooledObj(5036, 3);
        LoaderBase.CreatePooledObj(6001, 10);
        LoaderBase.CreatePooledObj(6002, 10);

        LoaderBase.CreatePooledObj(6100, 15);
        LoaderBase.CreatePooledObj(6102, 10);
        LoaderBase.CreatePooledObj(6104, 10);

        // These assets are only preloaded, not pooled. The ids run 8000 to 8024 and 8311 to 8326.
        LoaderBase.PreLoadAsset(8000);
        LoaderBase.PreLoadAsset(8001);
        LoaderBase.PreLoadAsset(8002);
        LoaderBase.PreLoadAsset(8003);
        LoaderBase.PreLoadAsset(8004);
        LoaderBase.PreLoadAsset(8005);
        LoaderBase.PreLoadAsset(8006);
        LoaderBase.PreLoadAsset(8007);
        LoaderBase.PreLoadAsset(8008);
        LoaderBase.PreLoadAsset(8009);
        LoaderBase.PreLoadAsset(8010);
        LoaderBase.PreLoadAsset(8011);
        LoaderBase.PreLoadAsset(8012);
        LoaderBase.PreLoadAsset(8013);
        LoaderBase.PreLoadAsset(8014);
        LoaderBase.PreLoadAsset(8015);
        LoaderBase.PreLoadAsset(8016);
        LoaderBase.PreLoadAsset(8017);
        LoaderBase.PreLoadAsset(8018);
        LoaderBase.PreLoadAsset(8019);
        LoaderBase.PreLoadAsset(8020);
        LoaderBase.PreLoadAsset(8021);
        LoaderBase.PreLoadAsset(8022);
        LoaderBase.PreLoadAsset(8023);
        LoaderBase.PreLoadAsset(8024);
        LoaderBase.PreLoadAsset(8311);
        LoaderBase.PreLoadAsset(8312);
        LoaderBase.PreLoadAsset(8313);
        LoaderBase.PreLoadAsset(8314);
        LoaderBase.PreLoadAsset(8315);
        LoaderBase.PreLoadAsset(8316);
        LoaderBase.PreLoadAsset(8317);
        LoaderBase.PreLoadAsset(8318);
        LoaderBase.PreLoadAsset(8319);
        LoaderBase.PreLoadAsset(8320);
        LoaderBase.PreLoadAsset(8321);
        LoaderBase.PreLoadAsset(8322);
        LoaderBase.PreLoadAsset(8323);
        LoaderBase.PreLoadAsset(8324);
        LoaderBase.PreLoadAsset(8325);
        LoaderBase.PreLoadAsset(8326);

        // The cores are prepared only after every pool and preload call has been made, and
        // RoomCore goes before GameCore.
        Singleton<RoomCore>.Instance.OnPrepareGame();
        SingletonUnity<GameCore>.Instance.OnPrepareGame();
        
    }

    public override void OnExit()
    {
        // The room is exited and both cores are released while their singletons still exist. The
        // singletons are cleared next, and pooled objects are freed last.
        Singleton<RoomCore>.Instance.ExitRoom();
        SingletonUnity<GameCore>.Instance.Release();
        SingletonUnity<GameRuleCore>.Instance.Release();
        SingletonUnity<GameCore>.ClearSingleton();
        SingletonUnity<GameRuleCore>.ClearSingleton();
        Singleton<RoomCore>.ClearSingleton();
        Singleton<EntityManager>.ClearSingleton();
        LoaderBase.RealseAllPooledObj();
    }




	public override void DecideSceneName ()
	{
		base.DecideSceneName ();

		// The random value selects one of the names below. Game_8 is both the case-1 result and
		// the fallback for any value no case matches.
		int rand = RandomEx.Range (1, 4);

		string sceneName = "Game_8";

		switch (rand)
		{
		case 1:
			sceneName = "Game_8";
			break;
		case 2:
			sceneName = "Game_9";
			break;
		case 3:
			sceneName = "Game_10";
			break;
		case 4:
			sceneName = "Game_11";
			break;
		default:
			break;
		}

        _scemeName = sceneName;

        // An account whose TotalMatchCount is 0 always gets the rookie scene, which overrides the
        // random pick.
        if (Singleton<Account>.Instance.TotalMatchCount == 0)
        {
            _scemeName = "Game_Rookie";
        }
	}

}
