/*
 * Tests the level's puzzle pieces: falling tiles, bridges, pressure plates, doors with a button
 * count, lethal children and alternators. They are built either inside level 2 by Level() or as
 * bare objects with Make and Zone. Tests drive them by calling Activate and Deactivate, or by
 * sending the messages their animations would send, such as Destroy, DeadlyTrue and StopMoving.
 * They then step frames and read animator bools, the played state and the game manager's dying
 * flag.
 */
using UnityEngine;
using Xunit;

public class PuzzleTests : World
{
	/// <summary>
	/// Adds the Animator and AudioSource the door uses and sets how many activations it needs
	/// before it opens.
	/// </summary>
	static Scr_Exit Door(string name, int buttonsNeeded)
	{
		GameObject o = Make(name, 0, -20);
		Add<Animator>(o);
		Add<AudioSource>(o);
		Scr_Exit exit = Add<Scr_Exit>(o);
		exit.nmbrOfButtonsNeeded = buttonsNeeded;
		return exit;
	}

	/// <summary>
	/// Builds a 2×2 trigger zone with isActivated set before its first frame runs.
	/// </summary>
	static Bridge MakeBridge(float x, float y)
	{
		GameObject o = Zone("Bridge", x, y, 2, 2);
		Add<Animator>(o);
		Add<AudioSource>(o);
		Bridge bridge = Add<Bridge>(o);
		bridge.isActivated = true;
		return bridge;
	}

	[Fact]
	public void AFallingTileDropsWhoIsOnlyOnItWhenItsAnimationDestroysIt()
	{
		Level();
		GameObject tile = Zone("Tile", 11, 0, 2, 2);
		tile.tag = "Ground";
		Add<Animator>(tile);
		Add<TileTombante>(tile);
		// A is placed so the tile is its only ground, while B at 11 also stands on other ground,
		// as the final counts of 0 and 1 show.
		At(A, 12.2f, 0);
		At(B, 11, 0);
		Host.Step(2);
		Assert.True(Anim(tile).GetBool("Fall"));
		// Stepping on the tile only sets Fall. Nobody drops until the animation's Destroy message
		// disables the collider.
		Assert.False(Gm.isDiying);
		tile.SendMessage("Destroy");
		Host.Step();
		Assert.False(tile.GetComponent<Collider2D>().enabled);
		Assert.Equal(0, A.GetComponent<Character>().TilesActuallyTouching);
		Assert.Equal(1, B.GetComponent<Character>().TilesActuallyTouching);
		Assert.Equal("FallP1", Anim(A).playedState);
	}

	[Fact]
	public void ABridgeOpensOnAPositiveCountAndHoldsPlayersUntilItTurnsDeadly()
	{
		Level();
		Bridge bridge = MakeBridge(20, 0);
		// Two activations and one deactivation leave a count of 1, which is still positive, so the
		// bridge stays open. The second Deactivate brings the count to 0 and closes it.
		bridge.Activate();
		bridge.Activate();
		bridge.Deactivate();
		Host.Step();
		Assert.True(Anim(bridge.gameObject).GetBool("OpenBridge"));
		bridge.Deactivate();
		At(A, 20, 0);
		Host.Step(2);
		Assert.False(Anim(bridge.gameObject).GetBool("OpenBridge"));
		Assert.False(Gm.isDiying);
		// A is standing on the closed bridge, so DeadlyTrue makes A play FallP1. DeadlyFalse must
		// turn the collider back on.
		bridge.gameObject.SendMessage("DeadlyTrue");
		Host.Step();
		Assert.Equal("FallP1", Anim(A).playedState);
		bridge.gameObject.SendMessage("DeadlyFalse");
		Assert.True(bridge.collider2D.enabled);

		// B, on the ground and a bridge, walks off while the bridge is deadly; the next one is no fall.
		Bridge second = MakeBridge(6, 1.25f);
		Host.Step();
		second.gameObject.SendMessage("DeadlyTrue");
		At(B, 9, 1.25f);
		Host.Step();
		second.gameObject.SendMessage("DeadlyFalse");
		Host.Step();
		second.gameObject.SendMessage("DeadlyTrue");
		// B's count of 1 is its other ground. Arming the bridge again after B has left does not
		// lower it.
		Assert.Equal(1, B.GetComponent<Character>().TilesActuallyTouching);
	}

	[Fact]
	public void APlateTogglesOnTheFirstPlayerAndBackWhenTheLastLeaves()
	{
		Level();
		GameObject plate = GameObject.Find("Plate");
		Scr_Buttons buttons = plate.GetComponent<Scr_Buttons>();
		// A fresh clip is assigned so the one-shot can be checked by reference.
		buttons.InSound = new AudioClip();
		GameObject door = GameObject.Find("Door");
		At(A, 0, 5);
		Host.Step(3);
		Assert.True(Anim(plate).GetBool("On"));
		Assert.Same(buttons.InSound, plate.GetComponent<AudioSource>().oneShot);
		Assert.True(Anim(door).GetBool("OpenDoor"));
		// B joins before A leaves, so the plate and the door must stay on. They switch off only
		// when B, the last player, steps away.
		At(B, 0.5f, 5);
		Host.Step(2);
		At(A, 0, 8);
		Host.Step(2);
		Assert.True(Anim(plate).GetBool("On"));
		Assert.True(Anim(door).GetBool("OpenDoor"));
		At(B, 6, 1.25f);
		Host.Step(2);
		Assert.False(Anim(plate).GetBool("On"));
		Assert.False(Anim(door).GetBool("OpenDoor"));
	}

	[Fact]
	public void ADoorOpensAtItsCountInvertsWhenOpenAndArmsItsLethal()
	{
		Level();
		// Door2 needs 2 activations. After the first one it is still closed, and the second opens
		// it along with its Rest and Step animators.
		Scr_Exit door = Door("Door2", 2);
		door.animMyRest = Add<Animator>(Make("Rest", 0, -20));
		door.animStep = Add<Animator>(Make("Step", 0, -20));
		Scr_Exit inverted = Door("Inverted", 1);
		// The inverted door starts open, so after one frame its OpenDoor bool is true and the
		// Lethal under it is armed.
		inverted.isOpen = true;
		inverted.isActivated = true;
		Lethal lethal = Add<Lethal>(Make("Lethal", 0, -20));
		// The Lethal is parented to the inverted door, so LethalOn and LethalOff messages sent to
		// the door must reach it.
		lethal.transform.parent = inverted.transform;
		door.Activate();
		Host.Step();
		Assert.True(lethal.IsLethal);
		Assert.False(Anim(door.gameObject).GetBool("OpenDoor"));
		Assert.True(Anim(inverted.gameObject).GetBool("OpenDoor"));
		door.Activate();
		Host.Step();
		Assert.True(Anim(door.gameObject).GetBool("OpenDoor") && door.animMyRest.GetBool("OpenDoor") && door.animStep.GetBool("OpenDoor"));
		inverted.gameObject.SendMessage("LethalOff");
		Assert.False(lethal.IsLethal);
		inverted.gameObject.SendMessage("LethalOn");
		Assert.True(lethal.IsLethal);
		door.Clip2 = new AudioClip();
		// StopMoving is expected to set the game manager's dying flag and put Clip2 on the music
		// source.
		door.gameObject.SendMessage("StopMoving");
		Assert.True(Gm.isDiying);
		Assert.Same(door.Clip2, Gm.Music.GetComponent<AudioSource>().clip);
	}

	[Fact]
	public void AnAlternatorFlipsOnItsTimesUntilDeactivated()
	{
		Bridge bridge = MakeBridge(0, 0);
		Alternator alternator = Add<Alternator>(Make("Alternator", 0, 0));
		alternator.activables.Add(bridge);
		// The test expects the bridge closed 26 frames after opening and open again 50 frames
		// later. After Deactivate it must stay open for 100 frames.
		alternator.timeActivated = 1;
		alternator.timeDeactivated = 0.5f;
		Host.Step();
		alternator.Activate();
		Host.Step();
		Assert.True(Anim(bridge.gameObject).GetBool("OpenBridge"));
		Host.Step(26);
		Assert.False(Anim(bridge.gameObject).GetBool("OpenBridge"));
		Host.Step(50);
		Assert.True(Anim(bridge.gameObject).GetBool("OpenBridge"));
		alternator.Deactivate();
		Host.Step(100);
		Assert.True(Anim(bridge.gameObject).GetBool("OpenBridge"));
	}
}
