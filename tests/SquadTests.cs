using UnityEngine;
using Xunit;

public class SquadTests : SceneTest
{
	/// <summary>The team at the base and its three teammates with their markers, an enemy far away.</summary>
	static Team MakeSquad()
	{
		Team.Pl1 = Team.Pl2 = Team.Pl3 = false;
		Put("Enemy", 100, 100, "Enemy");
		for (int i = 1; i <= 3; i++)
		{
			Put("target" + i, 5 * i, 0);
			var o = Put("Player" + i, 5 * i, 0, "friend");
			o.AddComponent<NavMeshAgent>();
			o.AddComponent<Animator>();
			Scene.Fill(i == 1 ? o.AddComponent<Friend1>() : i == 2 ? o.AddComponent<Friend2>() : (MonoBehaviour)o.AddComponent<Friend3>());
		}
		// Team finds its teammates itself, by name.
		var team = new GameObject("Base").AddComponent<Team>();
		team.transform.position = new Vector3(-20, 0, -20);
		return team;
	}

	[Fact]
	public void AssistOneBringsTheFirstTeammate()
	{
		MakeSquad();
		Player.AssistU = 1;
		Run(2);
		Assert.NotNull(GameObject.Find("Player1"));
		Assert.Null(GameObject.Find("Player2"));
	}
}
