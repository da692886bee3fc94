/*
 * Status for the MainMenu scene. After base initialization it shows the main menu UI and plays the
 * ui_x01 track, and on exit it closes that UI.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;


public class MainMenuStatus : Status
{
    public MainMenuStatus()
    {
    }

    public override IEnumerator Init()
    {
        yield return base.Init();
        SingletonUnity<UIManager>.Instance.Show(EUIType.UIMainMenu);
        SingletonUnity<MusicManager>.Instance.Play("ui_x01", 0f, 3f);
    }

	public override void OnExit()
	{
		SingletonUnity<UIManager>.Instance.Close (EUIType.UIMainMenu);
	}



	public override void DecideSceneName ()
	{
		base.DecideSceneName ();

		_scemeName = "MainMenu";
	}
}
