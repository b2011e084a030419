/*
 * Tests for level start, music choice, input, the bomb's distance bands and timer, falling, the
 * follow camera, teleport pads and animation events. Each starts from Level, drives it with
 * Host.Step and reads positions, Rigidbody2D velocities, animator parameters and states,
 * PlayerPrefs "LevelSave" and Application.loadedLevel. Reloads are detected by comparing the
 * Scr_GameManager that Gm returns before and after.
 */
using UnityEngine;
using Xunit;

public class LevelTests : World
{
	[Fact]
	public void StartSpawnsLiftedPlayersForTheBombAndCameraAndKeepsOneMusic()
	{
		Level();
		Assert.Equal(new Vector3(6, 1.25f, 0), B.transform.position);
		Assert.Same(A, Bomb.PA);
		Assert.Same(B, Bomb.PB);
		Assert.Same(A, Cam.Perso1);
		Assert.Same(B, Cam.Perso2);
		GameObject music = Gm.Music;
		// Loading level 2 over the running one must keep the same music object and its "music1"
		// clip.
		Application.LoadLevel(2);
		Host.Step(2);
		Assert.Same(music, Gm.Music);
		Assert.Equal("music1", music.GetComponent<AudioSource>().clip.name);
	}

	[Fact]
	public void MusicFollowsTheLoadedLevelAndTheManagerChangesIt()
	{
		// Application.loadedLevel is set before the music prefab is instantiated, so the clip
		// follows that number: 11 has none and stays silent, 12 gives music2, 17 music3, 20
		// musicEndLevel. source.clip ? … uses the clip's implicit bool, so a missing clip reads as
		// null.
		foreach (var level in new[] { new { n = 11, clip = (string)null }, new { n = 12, clip = "music2" }, new { n = 17, clip = "music3" }, new { n = 20, clip = "musicEndLevel" } })
		{
			Fresh();
			Application.loadedLevel = level.n;
			AudioSource source = ((GameObject)Object.Instantiate(Scenes.MusicPrefab())).GetComponent<AudioSource>();
			Host.Step();
			Assert.Equal(level.clip, source.clip ? source.clip.name : null);
			Assert.Equal(level.n != 11, source.isPlaying);
		}
		Fresh();
		Level();
		// Level 16 is registered with an empty setup so it can be loaded; one step after
		// LevelToLoad 16 and SesameEnd 2 it is loaded and the Music-tagged object plays music3, as
		// for 17.
		Host.Register(16, "level16", () => { });
		Gm.LevelToLoad = 16;
		Gm.SesameEnd = 2;
		Host.Step();
		Assert.Equal(16, Application.loadedLevel);
		Assert.Equal("music3", GameObject.FindGameObjectWithTag("Music").GetComponent<AudioSource>().clip.name);
	}

	[Fact]
	public void InputPushesEachPlayerAndDrivesItsAnimations()
	{
		Level();
		Axes(-1, 0, 1, 1);
		Host.Step(2);
		// Update reads the axes that the next FixedUpdate pushes with. One push from rest: 400 × 0.02, then halved by drag 50.
		Assert.Equal(-4, A.GetComponent<Rigidbody2D>().velocity.x, 3);
		// B's input (1, 1) is diagonal, so each axis gets 4 × 0.7071 (1/√2) of what A gets on one
		// axis.
		Assert.Equal(4 * 0.7071f, B.GetComponent<Rigidbody2D>().velocity.y, 3);
		Assert.True(Anim(A).GetBool("Left") && Anim(A).GetBool("IsWalking") && Anim(A).GetBool("Vertical"));
		Assert.True(Anim(B).GetBool("Right") && Anim(B).GetBool("IsUp"));
		Character a = A.GetComponent<Character>();
		Assert.Equal(-1, a.BombLight.transform.localScale.x);
		Assert.Equal(1, B.GetComponent<Character>().BombLight.transform.localScale.x);
		At(B, 10, 1.25f);
		Host.Step(2);
		Assert.Equal(1, Anim(a.BombLight).GetInteger("Color"));
	}

	[Fact]
	public void NoInputIsReadOnAMovieAndNoForceWhileDying()
	{
		Level();
		A.GetComponent<Character>().onMovie = true;
		Gm.isDiying = true;
		Axes(1, 0, 1, 0);
		Host.Step();
		// onMovie stops A's input from being read at all (xAxis 0); B still reads 1 but gets no
		// velocity while isDiying is set.
		Assert.Equal(0, A.GetComponent<Character>().xAxisValue);
		Assert.Equal(1, B.GetComponent<Character>().xAxisValue);
		Assert.Equal(0, B.GetComponent<Rigidbody2D>().velocity.x);
	}

	[Fact]
	public void TheBombBandsRunRedYellowGreenYellowRedWithInclusiveEdges()
	{
		Level();
		float[] distances = { 0.5f, 1, 1.5f, 2, 2.5f, 3, 3.5f, 4, 4.5f };
		// With bounds 2, 3 and 4 the state steps back up just past each bound (2 gives 1, 2.5
		// gives 0; 3 gives 0, 3.5 gives 1; 4 gives 1, 4.5 gives 2), so each bound belongs to the
		// band below it; the near red edge lies between 1 and 1.5 and is not set here.
		int[] states = { 2, 2, 1, 1, 0, 0, 1, 1, 2 };
		Bomb.jauneProche = 2;
		Bomb.vert = 3;
		Bomb.jauneLoin = 4;
		for (int i = 0; i < distances.Length; i++)
		{
			At(B, distances[i], 1.25f);
			Host.Step();
			Assert.Equal(states[i], Bomb.ColorState);
			Assert.Equal(states[i], Anim(Bomb.gameObject).GetInteger("State"));
		}
	}

	[Fact]
	public void StayingRedForTheTimerKillsBothAndReloads()
	{
		Level();
		At(B, 0.5f, 1.25f);
		// 151 steps, just over 3 s at 0.02 per step, in red is enough to explode; 101 more give a
		// new manager that is not dying.
		Host.Step(151);
		Assert.True(Gm.isDiying);
		Assert.Equal("ExplosionP1", Anim(A).playedState);
		Assert.Equal("ExplosionP2", Anim(B).playedState);
		Scr_GameManager dying = Gm;
		Host.Step(101);
		Assert.NotSame(dying, Gm);
		Assert.False(Gm.isDiying);
	}

	[Fact]
	public void LeavingRedBeforeTheTimerCancelsTheExplosion()
	{
		Level();
		At(B, 0.5f, 1.25f);
		Host.Step(100);
		// 100 steps in red, then 100 outside, exceed the 151 above yet bring no explosion, so
		// leaving red resets the count.
		At(B, 6, 1.25f);
		Host.Step(100);
		Assert.False(Gm.isDiying);
	}

	[Fact]
	public void LeavingAllGroundDropsThatPlayerAndExplodesTheOther()
	{
		foreach (bool playerA in new[] { true, false })
		{
			Fresh();
			Level();
			GameObject falling = playerA ? A : B;
			// The faller plays its Fall state and the other player the explosion; the faller's
			// shadow, bomb light and own renderer all go to sorting order −1.
			At(falling, 30, 0);
			Host.Step(2);
			Assert.Equal(playerA ? "FallP1" : "ExplosionP1", Anim(A).playedState);
			Assert.Equal(playerA ? "ExplosionP2" : "FallP2", Anim(B).playedState);
			Character c = falling.GetComponent<Character>();
			Assert.Equal(-1, c.myShadow.sortingOrder);
			Assert.Equal(-1, c.BombLight.renderer.sortingOrder);
			Assert.Equal(-1, falling.renderer.sortingOrder);
		}
	}

	[Fact]
	public void TheCameraFollowsTheMidpointAndSizesToTheDistanceWithinItsBounds()
	{
		Level();
		// A 400 × 400 Ground box, so moving B out to x 100 does not count as leaving the ground.
		Scenes.Box(Make("Ground", 0, 0, "Ground"), 400, 400);
		Host.Step();
		Assert.Equal(new Vector3(3, 1.25f, -10), Cam.transform.position);
		Assert.Equal(16, Cam.camera.orthographicSize);
		At(B, 20, 1.25f);
		Host.Step();
		// 16 at rest, 16.1 one step after B moves to x 20, 30 after 200 steps at x 100: growth is
		// gradual and capped at 30.
		Assert.Equal(16.1f, Cam.camera.orthographicSize, 3);
		At(B, 100, 1.25f);
		Host.Step(200);
		Assert.Equal(30, Cam.camera.orthographicSize);
		Gm.isDiying = true;
		At(B, 0, 1.25f);
		Host.Step();
		// While isDiying the camera stays at x 50, where it was with B at x 100.
		Assert.Equal(50, Cam.transform.position.x);
		Gm.isDiying = false;
		Cam.TargetSecond = Make("Target", 50, 100);
		Cam.finalEnterTrigger = true;
		Host.Step();
		// With finalEnterTrigger set it moves from y 1.25 toward Target at (50, 100), 1.45 after
		// one step, keeping z at −10.
		Assert.Equal(1.45f, Cam.transform.position.y, 2);
		Assert.Equal(-10, Cam.transform.position.z);
	}

	[Fact]
	public void BothPlayersOnThePadsSaveHoldAndLoadTheDestination()
	{
		Level();
		At(A, 0, 10);
		Host.Step(2);
		Assert.Equal(1, Gm.SesameEnd);
		// Something else crossing A's pad counts nobody again.
		GameObject crate = Zone("Crate", 0, 10, 1, 1);
		Add<Rigidbody2D>(crate);
		Host.Step(2);
		At(crate, 0, 30);
		Host.Step(2);
		Assert.False(Gm.isDiying);
		// Both pads taken: isDiying is set, level 3 saved and both play TeleportOUT; 55 steps
		// later B is 0.7 above its pad while level 2 is still loaded, and 10 more load level 3.
		At(B, 6, 10);
		Host.Step(2);
		Assert.True(Gm.isDiying);
		Assert.Equal(3, PlayerPrefs.GetInt("LevelSave"));
		Assert.Equal("TeleportOUT", Anim(A).playedState);
		Assert.Equal("TeleportOUT", Anim(B).playedState);
		Host.Step(55);
		Assert.Equal(new Vector3(6, 10.7f, 0), B.transform.position);
		Assert.Equal(2, Application.loadedLevel);
		Host.Step(10);
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void CharacterAnimationEventsStopStartPlayAndReload()
	{
		Level();
		// SendMessage calls the method of that name on A's components at once, so each check right
		// after it sees the effect without a step; only ReloadLevel needs two steps for a new
		// Scr_GameManager and level 2.
		A.SendMessage("StopMoving");
		Assert.True(Gm.isDiying);
		A.SendMessage("StartMoving");
		Assert.False(Gm.isDiying);
		Character a = A.GetComponent<Character>();
		a.impact = new AudioClip();
		A.SendMessage("FallMachin");
		Assert.Same(a.impact, A.GetComponent<AudioSource>().oneShot);
		A.SendMessage("SoundExplosion");
		Assert.True(A.GetComponent<AudioSource>().isPlaying);
		Scr_GameManager before = Gm;
		A.SendMessage("ReloadLevel");
		Host.Step(2);
		Assert.NotSame(before, Gm);
		Assert.Equal(2, Application.loadedLevel);
	}
}
