/*
 * Base class for all tests. The constructor resets Host and picks a new PlayerPrefs path, and
 * Dispose deletes that file. Host and the prefs path are static and shared, so parallel test runs
 * are switched off. The helpers wrap Scenes to build objects and boxes, open level 2, and look up
 * the game manager, both players, the camera and the bomb.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a cleared world with its own PlayerPrefs file.
/// </summary>
public abstract class World : IDisposable
{
	protected World()
	{
		Fresh();
	}

	public void Dispose()
	{
		File.Delete(Host.PrefsFile);
	}

	protected static void Fresh()
	{
		Host.Reset();
		// GetTempFileName creates a file under a unique name. Deleting it keeps the name with no
		// file behind it, so prefs start empty.
		Host.PrefsFile = Path.GetTempFileName();
		File.Delete(Host.PrefsFile);
	}

	protected static GameObject Make(string name, float x, float y, string tag = "Untagged")
	{
		return Scenes.Make(name, x, y, tag);
	}

	protected static T Add<T>(GameObject o) where T : Component
	{
		return Scenes.Add<T>(o);
	}

	/// <summary>
	/// A trigger box.
	/// </summary>
	protected static GameObject Zone(string name, float x, float y, float width, float height)
	{
		GameObject o = Make(name, x, y);
		Scenes.Box(o, width, height);
		return o;
	}

	/// <summary>
	/// Opens the example's level 2, with what first makes ahead of the level's own objects, and
	/// runs its first frame.
	/// </summary>
	protected static Scr_GameManager Level(Action first = null)
	{
		Scenes.RegisterAll();
		if (first != null)
			Host.Register(2, "level2", () => { first(); Scenes.Level(3); });
		Application.LoadLevel(2);
		Host.Step(2);
		return Gm;
	}

	/// <summary>
	/// The manager is fetched again on each access, so it follows the current level after a reload.
	/// </summary>
	protected static Scr_GameManager Gm { get { return Scr_GameManager.Instance(); } }
	protected static GameObject A { get { return Gm.PlayerA; } }
	protected static GameObject B { get { return Gm.PlayerB; } }
	protected static Camdistance Cam { get { return GameObject.Find("Main Camera").GetComponent<Camdistance>(); } }
	protected static Scr_FonctionDistanceAB Bomb { get { return GameObject.Find("Pre_Bomb").GetComponent<Scr_FonctionDistanceAB>(); } }

	protected static Animator Anim(GameObject o)
	{
		return o.GetComponent<Animator>();
	}

	protected static void At(GameObject o, float x, float y)
	{
		o.transform.position = new Vector3(x, y, 0);
	}

	/// <summary>
	/// Sets both players' horizontal and vertical input axes in one call.
	/// </summary>
	protected static void Axes(float p1x, float p1y, float p2x, float p2y)
	{
		Host.SetAxis("P1Horizontal", p1x);
		Host.SetAxis("P1Vertical", p1y);
		Host.SetAxis("P2Horizontal", p2x);
		Host.SetAxis("P2Vertical", p2y);
	}
}
