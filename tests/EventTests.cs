/*
 * Tests for scripted events: fly-over cameras on pads or zones, two-plate endings, the final
 * camera modes, scripted walks over nodes, intro and opacity fades, and speed zones. Each builds
 * its scene with World helpers, advances it with Host.Step and checks PlayerPrefs "LevelSave",
 * Application.loadedLevel, the music clip, Camera.main and animator states at fixed step counts.
 * The movie camera is found by the name "MovieCam(Clone)", the name Instantiate gives a copy, so
 * the checks depend on the event scripts instantiating MovieCamPrefab rather than using it
 * directly.
 */
using UnityEngine;
using Xunit;

public class EventTests : World
{
	/// <summary>
	/// A Camera and a CameraFade are the parts the tests later read from the clone.
	/// </summary>
	static GameObject MovieCamPrefab()
	{
		GameObject o = Make("MovieCam", 0, 0);
		Add<Camera>(o);
		Add<CameraFade>(o);
		return Host.MakePrefab(o);
	}

	/// <summary>
	/// Checkpoint at (3, 20), speed 50, destination 3; the tests expect the movie camera to end
	/// above y 10 and level 3 to be loaded.
	/// </summary>
	static MoveCamera FlyOver()
	{
		MoveCamera move = Add<MoveCamera>(Make("FlyOver", 0, 0));
		move.MyCheckPointCamera = Make("CheckPoint", 3, 20);
		move.MyBackGround = Make("Background", 0, 0);
		move.MovieCam = MovieCamPrefab();
		move.speed = 50;
		move.destinationLevel = 3;
		move.timeTitle = 1;
		return move;
	}

	[Fact]
	public void TheFlyOverPadsChangeTheMusicFlyTheMovieCameraSaveAndLoad()
	{
		Level();
		MoveCamera move = FlyOver();
		// Two pads at x 0 and 6 on y −2, both tied to the same MoveCamera and level 3.
		foreach (float x in new[] { 0f, 6f })
		{
			TeleportNv3 pad = Add<TeleportNv3>(Zone("Pad", x, -2, 1, 1));
			pad.MyEvent = move.gameObject;
			pad.destinationLevel = 3;
			pad.cameraStop01 = 0.5f;
		}
		Host.Step();
		At(A, 0, -2);
		Host.Step(2);
		// A crate with its own Rigidbody2D crosses the pad at x 0 and leaves; isDiying staying
		// false shows it was not counted as a second arrival.
		GameObject crate = Zone("Crate", 0, -2, 1, 1);
		Add<Rigidbody2D>(crate);
		Host.Step(2);
		At(crate, 0, 30);
		Host.Step(2);
		Assert.False(Gm.isDiying);
		At(B, 6, -2);
		Host.Step(2);
		Assert.Equal(3, PlayerPrefs.GetInt("LevelSave"));
		Assert.Equal("soundCutSceneLvl2", Gm.Music.GetComponent<AudioSource>().clip.name);
		// −1.3 is 0.7 above the pad's y of −2, the same lift LevelTests expects on its pads (10 to
		// 10.7).
		Assert.Equal(-1.3f, B.transform.position.y, 4);
		Host.Step(40);
		Assert.Null(Camera.main);
		Assert.True(GameObject.Find("MovieCam(Clone)").transform.position.y > 10);
		// Kept so SesameEnd is read from this Scr_GameManager after level 3 has been loaded; it
		// must have counted 2 arrivals.
		Scr_GameManager before = Gm;
		Host.Step(60);
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(2, before.SesameEnd);
	}

	[Fact]
	public void BothPlayersInsideStartTheFlyOver()
	{
		Level();
		MoveCamera move = FlyOver();
		// Same arguments as BothPlayersZone in CameraTests.
		TriggerIn trigger = Add<TriggerIn>(Zone("In", 3, 1.25f, 8, 2));
		trigger.MyEvent = move.gameObject;
		Host.Step(3);
		Assert.True(move.Activation);
		Host.Step(100);
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(3, PlayerPrefs.GetInt("LevelSave"));
	}

	[Fact]
	public void HoldingBothPlatesPlaysTheEndingAndLoadsTheDestination()
	{
		Level();
		GameObject plate2 = Zone("Plate2", 6, 5, 1, 1);
		Add<Animator>(plate2);
		Add<AudioSource>(plate2);
		Add<Scr_Buttons>(plate2);
		MoveCAm7_5 ending = Add<MoveCAm7_5>(Make("Ending", 0, 0));
		Add<AudioSource>(ending.gameObject);
		// Button01 and myDoor reuse the objects named "Plate" and "Door" that exist after Level,
		// so plate2 at (6, 5) is the only plate built here.
		ending.Button01 = GameObject.Find("Plate");
		ending.Button02 = plate2;
		ending.MovieCam = MovieCamPrefab();
		ending.destinationLevel = 3;
		ending.myDoor = GameObject.Find("Door");
		ending.CoordonneeWaypoint = Make("Waypoint", 3, 10);
		ending.frameNmbr = 10;
		ending.MyBackGround = Make("Background", 0, 0);
		SpriteRenderer background = Add<SpriteRenderer>(ending.MyBackGround);
		At(A, 0, 5);
		At(B, 6, 5);
		// Timeline checked: after 4 steps A is on a movie, B's speed is 0 and there is no main
		// camera; after 154 the door is shut; after 304 the background alpha is 1, A plays
		// "Schrug" and the fade has begun; after 404 the ending's AudioSource plays and the fade
		// is past half, black; after 504 level 3 is saved and loaded.
		Host.Step(4);
		Assert.True(A.GetComponent<Character>().onMovie);
		Assert.Equal(0, B.GetComponent<Character>().speed);
		Assert.Null(Camera.main);
		Host.Step(150);
		Assert.False(Anim(ending.myDoor).GetBool("OpenDoor"));
		Host.Step(150);
		Assert.Equal(1, background.color.a);
		Assert.Equal("Schrug", Anim(A).playedState);
		CameraFade fade = GameObject.Find("MovieCam(Clone)").GetComponent<CameraFade>();
		Assert.True(fade.color.a > 0.1f);
		Host.Step(100);
		Assert.True(ending.GetComponent<AudioSource>().isPlaying);
		Assert.True(fade.color.a > 0.5f && fade.color.r == 0);
		Host.Step(100);
		Assert.Equal(3, PlayerPrefs.GetInt("LevelSave"));
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void TheEndingCameraFollowsMovesOrGlitchesAsEachTriggerSays()
	{
		scr_EventFin fin = null;
		// fin is assigned inside the callback given to Level, so the rest of the test relies on
		// Level having run it before returning.
		Level(() =>
		{
			fin = Add<scr_EventFin>(Make("EventFin", 0, 0));
			fin.MovieCam = MovieCamPrefab();
			fin.MyBackground = Make("Background", 0, 0);
			Add<Animator>(fin.MyBackground);
		});
		// Three TriggerFin zones with the same bounds are added one at a time, each after the
		// previous mode's effect is checked, so follow, move and glitch are each seen replacing
		// the state the last one set.
		TriggerFin follow = Add<TriggerFin>(Zone("Follow", 3, 1.25f, 8, 2));
		follow.MyEvent = fin.gameObject;
		follow.followCharacter = true;
		Host.Step(3);
		Assert.Null(Camera.main);
		Assert.True(fin.isFollowingCharacter);
		Transform movie = GameObject.Find("MovieCam(Clone)").transform;
		// While following, the background sits 8 units below the movie camera.
		Assert.Equal(movie.position.y - 8, fin.MyBackground.transform.position.y);
		Host.Step(10);
		Assert.True(movie.position.x > 0.05f && movie.position.y > 0.02f);
		TriggerFin move = Add<TriggerFin>(Zone("Move", 3, 1.25f, 8, 2));
		move.MyEvent = fin.gameObject;
		move.mvtCamera = true;
		move.nextCheckPoint = Make("CheckPoint", 3, 40);
		Host.Step(3);
		Assert.True(fin.isMvmCam && !fin.isFollowingCharacter);
		float y = movie.position.y;
		TriggerFin glitch = Add<TriggerFin>(Zone("Glitch", 3, 1.25f, 8, 2));
		glitch.MyEvent = fin.gameObject;
		glitch.lanceGlish = true;
		glitch.MyBackground = fin.MyBackground;
		glitch.destinationLevel = 3;
		Host.Step(3);
		Assert.True(Anim(fin.MyBackground).GetBool("isGlitching"));
		// The camera is still climbing toward the checkpoint at y 40 during the glitch; 250 steps
		// later level 3 is loaded and saved and the music stopped.
		Assert.True(movie.position.y > y);
		Host.Step(250);
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(3, PlayerPrefs.GetInt("LevelSave"));
		Assert.False(Gm.Music.GetComponent<AudioSource>().isPlaying);
	}

	/// <summary>
	/// The axes set here reappear as the Character's animation values in the walk test, and
	/// characterSpeed 5 as its final speed.
	/// </summary>
	static Node MakeNode(float x, float y, float xAxis, float yAxis)
	{
		Node node = Add<Node>(Make("Node", x, y));
		node.xAxis = xAxis;
		node.yAxis = yAxis;
		node.characterSpeed = 5;
		return node;
	}

	[Fact]
	public void AScriptedWalkFollowsItsNodesAndWaitsAtAStop()
	{
		Level();
		Character a = A.GetComponent<Character>();
		EndScene walk = Add<EndScene>(A);
		walk.Speed = 5;
		walk.Nodes.Add(MakeNode(0, 1.25f, 0, 1).gameObject);
		Node stop = MakeNode(0, 3, 0, 1);
		stop.stop = true;
		stop.timeStopped = 1;
		walk.Nodes.Add(stop.gameObject);
		walk.Nodes.Add(MakeNode(2, 3, 1, 0).gameObject);
		// At speed 5 and 0.02 per step the walk covers 0.1 per step: the 1.75 units from (0, 1.25)
		// to (0, 3) take about 18 steps, so the check at step 40 falls inside the 50-step stop; by
		// step 80 it is moving again, and the 2 units to (2, 3) take 20 steps, done by step 110.
		Host.Step(10);
		Assert.True(a.onMovie);
		Assert.Equal(1, a.yAxisValueForAnimation);
		Host.Step(30);
		Assert.Equal(new Vector3(0, 3, 0), A.transform.position);
		Assert.Equal(0, a.yAxisValueForAnimation);
		Host.Step(40);
		Assert.True(A.transform.position.x > 0);
		Host.Step(30);
		Assert.Equal(new Vector3(2, 3, 0), A.transform.position);
		Assert.Equal(1, a.xAxisValueForAnimation);
		Assert.Equal(5, a.speed);
	}

	static SpriteRenderer Background()
	{
		return Add<SpriteRenderer>(Make("Background", 0, 0));
	}

	[Fact]
	public void TheIntroHoldsThePlayersThenFadesTheBackgroundOut()
	{
		Level();
		// With frameNmbr 4, A's x stays 0 despite Axes(1, 0, 0, 0) and the alpha holds at 1 for 90
		// steps, is 0.5 at 107 and 0 at 117, and only then is onMovie cleared.
		EventStart intro = Add<EventStart>(Make("Intro", 0, 0));
		SpriteRenderer background = Background();
		intro.MyBackGround = background.gameObject;
		intro.frameNmbr = 4;
		Axes(1, 0, 0, 0);
		Host.Step(90);
		Assert.Equal(0, A.transform.position.x);
		Assert.Equal(1, background.color.a);
		Host.Step(17);
		Assert.Equal(0.5f, background.color.a);
		Host.Step(10);
		Assert.Equal(0, background.color.a);
		Assert.False(A.GetComponent<Character>().onMovie);

		// Players that spawn a few steps after the intro starts are waited for.
		Fresh();
		intro = Add<EventStart>(Make("Intro", 0, 0));
		intro.MyBackGround = Background().gameObject;
		intro.frameNmbr = 4;
		Host.Step(3);
		Scenes.Level(3);
		Host.Step(130);
		Assert.Equal(0, intro.MyBackGround.GetComponent<SpriteRenderer>().color.a);
		Assert.False(A.GetComponent<Character>().onMovie);
	}

	[Fact]
	public void AnOpacityZoneFadesTheBackgroundInOnTheFirstEntry()
	{
		Level();
		triggerOpacity opacity = Add<triggerOpacity>(Zone("Opacity", 0, 1.25f, 1, 1));
		SpriteRenderer background = Background();
		opacity.MyBackGround = background.gameObject;
		// 0.2 after one step equals 1 / frameNmbr, and after six steps the alpha is exactly 1, not
		// above it.
		opacity.frameNmbr = 5;
		opacity.ajoutA = true;
		Host.Step();
		Assert.Equal(0.2f, background.color.a);
		Host.Step(5);
		Assert.Equal(1, background.color.a);
	}

	[Fact]
	public void ASpeedZoneGivesItsSpeedToWhoStaysInside()
	{
		Level();
		// Only A's speed becomes NewSpeed 3; B keeps 10.
		Add<EndGame>(Zone("Speed", 0, 1.25f, 1, 1)).NewSpeed = 3;
		Host.Step(2);
		Assert.Equal(3, A.GetComponent<Character>().speed);
		Assert.Equal(10, B.GetComponent<Character>().speed);
	}
}
