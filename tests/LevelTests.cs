using UnityEngine;
using Xunit;

public class LevelTests : World
{
	[Fact]
	public void PlayersMoveByTheirOwnAxesAndTheBombColoursTheirDistance()
	{
		Scr_GameManager gm = Level();
		Scr_FonctionDistanceAB bomb = GameObject.Find("Pre_Bomb").GetComponent<Scr_FonctionDistanceAB>();
		Assert.Equal(0, bomb.ColorState);
		Axes(0, 0, 1, 0);
		Host.Step(30);
		Assert.Equal(0, gm.PlayerA.transform.position.x, 3);
		Assert.True(gm.PlayerB.transform.position.x > 9);
		Assert.Equal(1, bomb.ColorState);
	}
}
