/*
 * Tests for deadly and moving hazards: traps of each death type, fans that pull or push, enemies
 * that chase or turn, and patrols over nodes. Trap and Fan build a hazard with the components its
 * script reads (AudioSource, Animator, trigger collider); each test then steps the world and
 * checks animator states, one-shot clips, Rigidbody2D velocities and isDiying. Patrol runs its own
 * stepping loop and records each distinct node stop in order, so routes compare as lists.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class HazardTests : World
{
	/// <summary>
	/// The trap sits on the victim's position and its blood animator at (0, −20); both clips are
	/// new AudioClips so Assert.Same can tell which one played.
	/// </summary>
	static Lethal Trap(Lethal.Deaths death, GameObject victim)
	{
		GameObject o = Zone("Trap", victim.transform.position.x, victim.transform.position.y, 1, 1);
		Add<AudioSource>(o);
		Lethal lethal = Add<Lethal>(o);
		lethal.myDeath = death;
		lethal.animBlood = Add<Animator>(Make("Blood", 0, -20));
		lethal.crushSound = new AudioClip();
		lethal.shockSound = new AudioClip();
		return lethal;
	}

	[Fact]
	public void ATrapKillsOnceWithTheAnimationsOfItsDeath()
	{
		Level();
		Lethal crush = Trap(Lethal.Deaths.Crush, A);
		Host.Step(2);
		// A crush hides both the renderer and the shadow, starts BloodSplutter and plays
		// crushSound as a one-shot.
		Assert.False(A.renderer.enabled || A.GetComponent<Character>().myShadow.enabled);
		Assert.True(crush.animBlood.GetBool("BloodSplutter"));
		Assert.Same(crush.crushSound, crush.GetComponent<AudioSource>().oneShot);
		Assert.Equal("ExplosionP1", Anim(A).playedState);
		// Idle is forced back to show the trap kills once: 140 steps later nothing has replayed
		// the death and A still converts to true; only 11 more steps (151 in all) bring a
		// different Scr_GameManager.
		Anim(A).Play("Idle");
		Scr_GameManager dying = Gm;
		Host.Step(140);
		Assert.Equal("Idle", Anim(A).playedState);
		Assert.True(A);
		Host.Step(11);
		Assert.NotSame(dying, Gm);

		var expected = new Dictionary<Lethal.Deaths, string[]>
		{
			{ Lethal.Deaths.Explosion, new[] { "ExplosionP1", "ExplosionP2" } },
			{ Lethal.Deaths.Fall, new[] { "ExplosionP1", "FallP2" } },
			{ Lethal.Deaths.Electrocution, new[] { "ExplosionP1", "ElectrocuterP2" } },
		};
		foreach (var death in expected)
		{
			Fresh();
			Level();
			// The victim is now B, so A must play ExplosionP1 while B plays its death's second
			// state; only Electrocution plays shockSound, the others leave oneShot null.
			Lethal lethal = Trap(death.Key, B);
			Host.Step(2);
			Assert.Equal(death.Value[0], Anim(A).playedState);
			Assert.Equal(death.Value[1], Anim(B).playedState);
			Assert.Equal(death.Key == Lethal.Deaths.Electrocution ? lethal.shockSound : null, lethal.GetComponent<AudioSource>().oneShot);
		}
	}

	[Fact]
	public void ADisarmedTrapKillsNobody()
	{
		Level();
		Trap(Lethal.Deaths.Explosion, A).IsLethal = false;
		Host.Step(3);
		Assert.False(Gm.isDiying);
	}

	/// <summary>
	/// Fan at (−3, 1.25) with a trigger circle of radius 4.
	/// </summary>
	static Vacum Fan(bool attract)
	{
		GameObject o = Make("Fan", -3, 1.25f);
		CircleCollider2D circle = Add<CircleCollider2D>(o);
		circle.radius = 4;
		circle.isTrigger = true;
		Add<Animator>(o);
		Add<AudioSource>(o);
		Vacum fan = Add<Vacum>(o);
		fan.attract = attract;
		return fan;
	}

	[Fact]
	public void AFanPullsAPlayerInsideWithItsFalloffAndSoundsWhileOccupied()
	{
		Level();
		Vacum fan = Fan(true);
		Host.Step(3);
		Assert.False(Anim(fan.gameObject).GetBool("Push"));
		Assert.True(fan.GetComponent<AudioSource>().isPlaying);
		// At 3/4 of the radius: 800 × (1.2 − 0.75), toward the fan 4 units behind the floor (x part 0.6),
		// for one step, halved by drag.
		Assert.Equal(-800 * 0.45f * 0.6f * 0.02f / 2, A.GetComponent<Rigidbody2D>().velocity.x, 2);
		// (3, 1.25) is 6 units from the fan, outside its radius 4, and the sound stops within one
		// step.
		At(A, 3, 1.25f);
		Host.Step();
		Assert.False(fan.GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void APushingFanDrivesThePlayerAway()
	{
		Level();
		Vacum fan = Fan(false);
		Host.Step(3);
		Assert.True(Anim(fan.gameObject).GetBool("Push"));
		// The velocity points to positive x, away from the fan on the negative side.
		Assert.True(A.GetComponent<Rigidbody2D>().velocity.x > 0);
	}

	[Fact]
	public void AChaserHeadsForTheNearerPlayerAndKillsBothOnContact()
	{
		EnemyFollow enemy = null;
		// By the time Level returns the enemy has moved 0.1 = Speed 5 × 0.02, one step, and at
		// least 0.099 of it closed on B, so it heads almost straight at B, the nearer one.
		Level(() => { enemy = Add<EnemyFollow>(Zone("Enemy", 4, -2, 1, 1)); enemy.Speed = 5; });
		Vector3 start = new Vector3(4, -2, 0);
		Assert.Equal(0.1f, Vector2.Distance(enemy.transform.position, start), 3);
		Assert.True(Vector2.Distance(enemy.transform.position, B.transform.position) < Vector2.Distance(start, B.transform.position) - 0.099f);
		Host.Step(40);
		Assert.True(Gm.isDiying);
		Assert.Equal("ExplosionP2", Anim(B).playedState);
	}

	[Fact]
	public void ATurningEnemyMovesInItsOwnAxesAndTurnsTowardItsTarget()
	{
		EnemyFollowTurn enemy = null;
		Level(() =>
		{
			enemy = Add<EnemyFollowTurn>(Make("Enemy", 3, -3));
			enemy.Movements = new Vector3(1, 0, 0);
			enemy.LeftAngle = new Vector3(0, 0, 90);
			enemy.RightAngle = new Vector3(0, 0, -90);
		});
		Assert.Contains(enemy.Amb, new[] { A, B });
		// 3.02 is one step of Movements (1, 0, 0) at 0.02 along the enemy's own x.
		Assert.Equal(3.02f, enemy.transform.position.x, 4);
		// A is behind the enemy (RightAngle), B ahead of it (LeftAngle).
		Assert.Equal(enemy.Amb == B, enemy.transform.right.y > 0.03f);
		Assert.Equal(enemy.Amb == A, enemy.transform.right.y < -0.03f);
		// With the target ahead at (20, −3), the right vector must turn to +y, the LeftAngle side,
		// within three steps.
		At(enemy.Amb, 20, -3);
		Host.Step(3);
		Assert.True(enemy.transform.right.y > 0.03f);
	}

	/// <summary>
	/// Speed 50 at 0.02 per step moves 1 unit per step, so each 2-unit leg takes two steps and 30
	/// steps cover several legs. A stop is recorded when the position equals a node offset 1 up (1
	/// down with inv), using the stub Vector3's tolerant ==; a repeat of the last stop is skipped
	/// so resting on a node counts once.
	/// </summary>
	static List<Vector3> Patrol(bool cycle, bool inv)
	{
		Fresh();
		NmiPattern2Nodes patrol = Add<NmiPattern2Nodes>(Make("Patrol", 0, 0));
		patrol.Cycle = cycle;
		patrol.inv = inv;
		patrol.Speed = 50;
		foreach (Vector2 node in new[] { new Vector2(0, 0), new Vector2(2, 0), new Vector2(2, 2) })
			patrol.Nodes.Add(Make("Node", node.x, node.y));
		var visited = new List<Vector3>();
		for (int i = 0; i < 30; i++)
		{
			Host.Step();
			foreach (GameObject node in patrol.Nodes)
			{
				Vector3 stop = node.transform.position + new Vector3(0, inv ? -1 : 1, 0);
				if (patrol.transform.position == stop && (visited.Count == 0 || visited[visited.Count - 1] != stop))
					visited.Add(stop);
			}
		}
		return visited;
	}

	[Fact]
	public void APatrolWrapsToItsFirstNodeOrWalksBack()
	{
		// With Cycle the route wraps from the third node to the first; without it, and with inv,
		// it walks back through the second. GetRange throws if fewer than five stops were
		// recorded.
		Assert.Equal(new Vector3[] { new Vector3(0, 1, 0), new Vector3(2, 1, 0), new Vector3(2, 3, 0), new Vector3(0, 1, 0), new Vector3(2, 1, 0) }, Patrol(true, false).GetRange(0, 5));
		Assert.Equal(new Vector3[] { new Vector3(0, -1, 0), new Vector3(2, -1, 0), new Vector3(2, 1, 0), new Vector3(2, -1, 0), new Vector3(0, -1, 0) }, Patrol(false, true).GetRange(0, 5));
	}
}
