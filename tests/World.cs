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
		Host.Reset();
		Host.PrefsFile = Path.GetTempFileName();
		File.Delete(Host.PrefsFile);
	}

	public void Dispose()
	{
		File.Delete(Host.PrefsFile);
	}

	protected static GameObject Make(string name, float x, float y, string tag = "Untagged")
	{
		return Scenes.Make(name, x, y, tag);
	}

	protected static T Add<T>(GameObject o) where T : Component
	{
		return o.AddComponent<T>();
	}

	/// <summary>
	/// Opens the example's level 2 and runs its first frame.
	/// </summary>
	protected static Scr_GameManager Level()
	{
		Scenes.RegisterAll();
		Host.Open(2);
		Host.Step();
		return Scr_GameManager.Instance();
	}

	protected static void Axes(float p1x, float p1y, float p2x, float p2y)
	{
		Host.SetAxis("P1Horizontal", p1x);
		Host.SetAxis("P1Vertical", p1y);
		Host.SetAxis("P2Horizontal", p2x);
		Host.SetAxis("P2Vertical", p2y);
	}
}
