using UnityEngine;
using Xunit;

public class PlayerTests : SceneTest
{
	/// <summary>Player0 with its marker, its aim point and an enemy far away.</summary>
	static Player MakePlayer()
	{
		Put("target0", 0, 0);
		Put("ShotPn0", 0, 0);
		Put("Enemy", 100, 100, "Enemy");
		var o = new GameObject("Player0");
		o.AddComponent<NavMeshAgent>();
		o.AddComponent<Animator>();
		return Scene.Fill(o.AddComponent<Player>());
	}

	[Fact]
	public void InAttackModeThePlayerTurnsTowardItsAimPoint()
	{
		var player = MakePlayer();
		GameObject.Find("ShotPn0").transform.position = new Vector3(10, 0, 0);
		player.BuildP.transform.position = new Vector3(0, 0, -10);
		Run(1);
		player.EventFu();
		Run(30);
		Assert.Equal(1, Player.@event);
		Assert.True(player.transform.TransformDirection(new Vector3(0, 0, 1)).x > 0.9f);
	}
}
