/*
 * Status for the Init scene. DecideSceneName fixes the scene to "Init", and OnExit clears four
 * startup singletons when this state is left.
 */
using UnityEngine;


public class InitStatus : Status
{
    public InitStatus()
    {
    }

    public override void OnExit()
    {
        SingletonUnity<TouchdogCore>.ClearSingleton();
        SingletonUnity<ResourceCheckCore>.ClearSingleton();
        SingletonUnity<TabelDataCore>.ClearSingleton();
        SingletonUnity<LoginCore>.ClearSingleton();
    }


	public override void DecideSceneName ()
	{
		base.DecideSceneName ();

		_scemeName = "Init";
	}
}
