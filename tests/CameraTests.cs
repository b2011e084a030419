/*
 * Tests for camera zoom zones, event zones, a viewport camera and sprite helpers, built with the
 * helpers this class inherits from World (Level, Zone, Make, Add) and advanced with Host.Step.
 * Most tests attach a script to a zone, set its zoom speeds, then check Camera.main's orthographic
 * size, Character speeds, music or animator flags after a given number of steps. The step counts
 * are the contract: Time.deltaTime is fixed at 0.02 in the stub, so 50 steps stand for one second,
 * and changing a script's timing means revisiting these counts.
 */
using UnityEngine;
using Xunit;

public class CameraTests : World
{
	/// <summary>
	/// The zone used by the tests whose names speak of both players; the 1 × 1 zones at (0, 1.25)
	/// elsewhere are the one-occupant case.
	/// </summary>
	static GameObject BothPlayersZone()
	{
		return Zone("Zone", 3, 1.25f, 8, 2);
	}

	/// <summary>
	/// After 10 steps with both zoom speeds at 1 the size must be 20; after At(A, -3, 8) and 10
	/// more steps it must be back at 16 with Cam.finalCamOrthoSet false. Fresh runs before Level
	/// because the fact below calls this twice in one test.
	/// </summary>
	static void ZoomOutWithBothInsideAndBackWhenOneLeaves<T>() where T : Component
	{
		Fresh();
		Level();
		// dynamic is needed because T is only known to be a Component: the two speed fields are
		// bound at run time, so a type lacking them fails with a RuntimeBinderException, not at
		// build time.
		dynamic zone = Add<T>(BothPlayersZone());
		zone.vitesseZoomAvant = 1f;
		zone.vitesseZoomArriere = 1f;
		Host.Step(10);
		Assert.Equal(20, Camera.main.orthographicSize);
		At(A, -3, 8);
		Host.Step(10);
		Assert.Equal(16, Camera.main.orthographicSize);
		Assert.False(Cam.finalCamOrthoSet);
	}

	[Fact]
	public void ZoomZonesZoomOutWithBothInsideAndBackWhenOneLeaves()
	{
		ZoomOutWithBothInsideAndBackWhenOneLeaves<EventCamNv03>();
		ZoomOutWithBothInsideAndBackWhenOneLeaves<Scr_cameraNv13>();
	}

	[Fact]
	public void ASlowZoneZoomsOutOnOneEntryAndSlowsThePlayer()
	{
		Level();
		// Only A's Character speed drops to 8 while B keeps 10, yet the size still reaches 20, so
		// this script zooms out on a single entry.
		Add<CamRalentiLvl3>(Zone("Slow", 0, 1.25f, 1, 1)).vitesseZoomArriere = 1;
		Host.Step(10);
		Assert.Equal(20, Camera.main.orthographicSize);
		Assert.Equal(8, A.GetComponent<Character>().speed);
		Assert.Equal(10, B.GetComponent<Character>().speed);
	}

	[Fact]
	public void TheFinalZoneBringsTheSizeTo16FadesInClip2AndSlowsThePlayer()
	{
		Level();
		// Stepped once at (20, 20) before being moved onto (0, 1.25); the size is then forced to
		// 15 so the climb toward 16 can be watched.
		TriggerFinal final = Add<TriggerFinal>(Zone("Final", 20, 20, 1, 1));
		final.Clip2 = new AudioClip();
		Host.Step();
		At(final.gameObject, 0, 1.25f);
		Camera.main.orthographicSize = 15;
		Host.Step(50);
		// After 50 steps the size is strictly between 15.4 and 16 and the volume below 0.6, so
		// both change gradually; after 60 more the size is exactly 16, Clip2 is playing and the
		// volume is back at 1.
		Assert.True(Camera.main.orthographicSize > 15.4f && Camera.main.orthographicSize < 16);
		Assert.Equal(8, A.GetComponent<Character>().speed);
		AudioSource music = Gm.Music.GetComponent<AudioSource>();
		Assert.True(music.volume < 0.6f);
		Host.Step(60);
		Assert.Equal(16, Camera.main.orthographicSize);
		Assert.Same(final.Clip2, music.clip);
		Assert.Equal(1, music.volume);
	}

	[Fact]
	public void TheShowerEventClosesTheEntryRunsTheShowersOpensTheExitAndZoomsBackOnce()
	{
		Level();
		// Door 2 is assigned to the script but never checked.
		var doors = new Scr_Exit[4];
		for (int i = 0; i < 4; i++)
		{
			doors[i] = Add<Scr_Exit>(Make("Door" + i, 0, -20));
			Add<Animator>(doors[i].gameObject);
		}
		TriggerEvent03Strat strat = Add<TriggerEvent03Strat>(BothPlayersZone());
		strat.Door01 = doors[0].gameObject;
		strat.Door02 = doors[1].gameObject;
		strat.Door03 = doors[2].gameObject;
		strat.Door04 = doors[3].gameObject;
		strat.ParticuleSysShower01 = Make("Shower1", 0, -20);
		strat.ParticuleSysShower02 = Make("Shower2", 0, -20);
		ParticleSystem shower = Add<ParticleSystem>(strat.ParticuleSysShower01);
		Add<ParticleSystem>(strat.ParticuleSysShower02);
		strat.vitesseZoomAvant = 1;
		strat.vitesseZoomArriere = 1;
		// Order checked: after one step the showers are off; the next step opens door 0; 30 steps
		// later the size is 12, door 1 is shut and shower 1 runs; 130 after that the shower is off
		// and door 3 open.
		Host.Step();
		Assert.False(shower.enableEmission);
		Host.Step();
		Assert.True(Anim(doors[0].gameObject).GetBool("OpenDoor"));
		Host.Step(30);
		Assert.Equal(12, Camera.main.orthographicSize);
		Assert.False(Anim(doors[1].gameObject).GetBool("OpenDoor"));
		Assert.True(shower.enableEmission);
		Host.Step(130);
		Assert.False(shower.enableEmission);
		Assert.True(Anim(doors[3].gameObject).GetBool("OpenDoor"));
		// The disabled collider is what the "once" in the test name rests on.
		At(A, -3, 8);
		Host.Step(2);
		Assert.False(Cam.finalCamOrthoSet);
		Assert.False(strat.collider2D.enabled);
		Host.Step(50);
		Assert.Equal(16, Camera.main.orthographicSize);
	}

	[Fact]
	public void BothPlayersInTheFinalTargetZoneTurnTheCameraToItsTarget()
	{
		Level();
		Cam.TargetSecond = Make("Target", 3, 30);
		// This one-occupant zone must not fire: the camera y stays 1.25. Only the BothPlayersZone
		// one sets finalEnterTrigger and lifts the camera toward Target at (3, 30).
		Add<Changementcameratargetfinal>(Zone("Target zone", 0, 1.25f, 1, 1));
		Host.Step(3);
		Assert.Equal(1.25f, Cam.transform.position.y);
		Add<Changementcameratargetfinal>(BothPlayersZone());
		Host.Step(3);
		Assert.True(Cam.finalEnterTrigger);
		Assert.True(Cam.transform.position.y > 1.5f);
	}

	[Fact]
	public void AViewportCameraTakesTheRectOfItsCornersOnTheSourceScreen()
	{
		// The expected numbers fit a source view 10 high and 40/3 wide (the stub's 800 × 600
		// screen) centred on the origin: x = (−10/3 + 20/3) / (40/3) = 0.25, y = (−2.5 + 5) / 10 =
		// 0.25, spans 0.5, and size = fullSize 10 × 0.5 = 5.
		Camera source = Add<Camera>(Make("Source", 0, 0));
		GameObject o = Make("Viewport", 0, 0);
		Camera camera = Add<Camera>(o);
		UIViewport viewport = Add<UIViewport>(o);
		viewport.sourceCamera = source;
		viewport.topLeft = Make("TopLeft", -10 / 3f, 2.5f).transform;
		viewport.bottomRight = Make("BottomRight", 10 / 3f, -2.5f).transform;
		viewport.fullSize = 10;
		Host.Step();
		Assert.Equal(0.25f, camera.rect.x, 4);
		Assert.Equal(0.25f, camera.rect.y, 4);
		Assert.Equal(0.5f, camera.rect.width, 4);
		Assert.Equal(0.5f, camera.rect.height, 4);
		Assert.Equal(5, camera.orthographicSize, 4);
	}

	[Fact]
	public void ATiledSpriteReportsTiledAndParticlesStayInTheForeground()
	{
		// Held as UISlicedSprite, so Tiled must be reported through the base type.
		UISlicedSprite sprite = Add<UITiledSprite>(Make("Sprite", 0, 0));
		Assert.Equal(UISlicedSprite.Type.Tiled, sprite.type);
		GameObject particles = Make("Particles", 0, 0);
		Add<ParticleSystem>(particles);
		Renderer renderer = Add<Renderer>(particles);
		Add<ForParticles>(particles);
		Host.Step();
		Assert.Equal("Foreground", renderer.sortingLayerName);
	}
}
