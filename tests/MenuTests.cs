/*
 * Tests the main menu scene. Each test loads scene 0 through Menu, steps frames, then checks which
 * button group exists, which animator bool a button click sets, and which level the menu's event
 * message then loads. The saved level is read from the "LevelSave" PlayerPrefs key, so it must be
 * set before the menu scene loads.
 */
using UnityEngine;
using Xunit;

public class MenuTests : World
{
	/// <summary>
	/// Registers every scene, loads scene 0 and runs two frames before looking the menu up, so its
	/// objects exist and have started.
	/// </summary>
	static GameObject Menu()
	{
		Scenes.RegisterAll();
		Application.LoadLevel(0);
		Host.Step(2);
		return GameObject.Find("Menu");
	}

	[Fact]
	public void TheSavedLevelChoosesWhichButtonsShow()
	{
		Menu();
		Assert.NotNull(GameObject.Find("ButtonsNoPrefs"));
		Assert.Null(GameObject.Find("ButtonsPrefs"));
		// The menu that is already loaded does not see the new key; reloading scene 0 and stepping
		// makes it choose its buttons again.
		PlayerPrefs.SetInt("LevelSave", 3);
		Application.LoadLevel(0);
		Host.Step(2);
		Assert.NotNull(GameObject.Find("ButtonsPrefs"));
		Assert.Null(GameObject.Find("ButtonsNoPrefs"));
	}

	[Fact]
	public void NewGameSetsTheMenuBoolAndItsEventLoadsLevel2()
	{
		GameObject menu = Menu();
		GameObject.Find("NewGameButton").SendMessage("OnClick");
		Assert.True(Anim(menu).GetBool("NewGame"));
		// The click only sets the animator bool. The level load comes from the "NewGame" message,
		// which the test sends directly.
		menu.SendMessage("NewGame");
		Host.Step();
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void ContinueSetsTheMenuBoolAndItsEventLoadsTheSavedLevel()
	{
		PlayerPrefs.SetInt("LevelSave", 3);
		GameObject menu = Menu();
		GameObject.Find("ContinueButton").SendMessage("OnClick");
		Assert.True(Anim(menu).GetBool("Continue"));
		menu.SendMessage("ContinueGame");
		Host.Step();
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void MenuButtonsPlayQuitAndLoadByNameButRefuseAnUnknownScene()
	{
		// Only index 1, named "scene", is registered, with an empty builder, so NewGame has
		// something to load.
		Host.Register(1, "scene", () => { });
		GameObject buttons = Make("Buttons", 0, 0);
		Add<Buttons>(buttons);
		Add<AudioSource>(buttons);
		Add<SoundInMenu>(buttons);
		Host.Step();
		buttons.SendMessage("StartMusic");
		Assert.True(buttons.GetComponent<AudioSource>().isPlaying);
		buttons.SendMessage("QuitGame");
		Assert.True(Host.QuitRequested);
		// Credits names no registered scene, so the test expects the load to be refused: the level
		// stays 0 and Buttons survives.
		buttons.SendMessage("Credits");
		Host.Step();
		Assert.Equal(0, Application.loadedLevel);
		Assert.NotNull(GameObject.Find("Buttons"));
		buttons.SendMessage("NewGame");
		Host.Step();
		Assert.Equal(1, Application.loadedLevel);
	}
}
