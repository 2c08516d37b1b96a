using UnityEngine;
using Xunit;

public class SquadTests : SceneTest
{
	/// <summary>The team at its base and its three teammates on their markers, an enemy far away.</summary>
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

	[Fact]
	public void AssistTwoAndThreeFillTheSlotsInOrderOnePerCall()
	{
		var team = new GameObject("Base").AddComponent<Team>();
		Team.Pl1 = Team.Pl2 = Team.Pl3 = false;
		team.basUp = 2;
		team.AddFriend1();
		Assert.True(Team.Pl1 && !Team.Pl2);
		team.AddFriend1();
		Assert.True(Team.Pl2);
		Team.Pl1 = false;
		team.AddFriend1();
		Assert.True(Team.Pl1 && !Team.Pl3);
		Team.Pl1 = Team.Pl2 = false;
		team.basUp = 3;
		team.AddFriend1();
		Assert.True(Team.Pl1 && !Team.Pl2);
		team.AddFriend1();
		Assert.True(Team.Pl2 && !Team.Pl3);
		team.AddFriend1();
		Assert.True(Team.Pl3);
	}

	[Fact]
	public void ATeammateFollowsItsMarkerThenChasesAndShootsTheNearestEnemyInRange()
	{
		MakeSquad();
		Player.AssistU = 1;
		CameraS.Move = true;
		var mate = GameObject.Find("Player1").GetComponent<Friend1>();
		mate.AtractDist = 20;
		mate.theShot = Prefab("Shot", "Ammo");
		GameObject.Find("target1").transform.position = new Vector3(5, 0, 10);
		// It comes in at the base, 39 from its marker.
		Run(130);
		Assert.True(Vector3.Distance(mate.transform.position, new Vector3(5, 0, 10)) < 0.5f);
		Put("Near", 8, 10, "Enemy").AddComponent<Collider>().radius = 1.5f;
		Run(10);
		Assert.NotEqual(0, Count("Ammo"));
		Assert.True(ScreenScript.battery < 1);
	}

	[Fact]
	public void ATeammateTakesThreeFromAnExplosionAndOneFromABullet()
	{
		Put("Enemy", 100, 100, "Enemy");
		Put("target2", 0, 0);
		var o = Put("Player2", 0, 0, "friend");
		o.AddComponent<NavMeshAgent>();
		o.AddComponent<Animator>();
		var mate = Scene.Fill(o.AddComponent<Friend2>());
		Run(1);
		Friend2.health = 10;
		Contact(mate, "OnCollisionEnter", Put("Blast", 0, 0, "Exp"));
		Contact(mate, "OnCollisionEnter", Put("Bullet", 0, 0, "Ammo"));
		Assert.Equal(6, Friend2.health);
	}

	[Fact]
	public void ATeammateThatDiesLeavesTheTeamAndComesBackAtTheBaseWithHealth10()
	{
		MakeSquad();
		Player.AssistU = 3;
		var mates = new[] { GameObject.Find("Player1"), GameObject.Find("Player2"), GameObject.Find("Player3") };
		// With no enemy at all, they come in at the base and walk to their markers, 25 to 40 away.
		GameObject.Find("Enemy").tag = "Untagged";
		mates[0].GetComponent<Friend1>().closest = mates[1].GetComponent<Friend2>().closest = mates[2].GetComponent<Friend3>().closest = null;
		Run(130);
		for (int i = 0; i < 3; i++)
			Assert.True(Vector3.Distance(mates[i].transform.position, new Vector3(5 * (i + 1), 0, 0)) < 0.5f);
		Friend1.health = Friend2.health = Friend3.health = 0;
		// Each leaves the team 5 s after its death, is hidden and put at the base, and the team takes
		// it back, one a frame.
		Run(57);
		for (int i = 0; i < 3; i++)
		{
			Assert.Same(mates[i], GameObject.Find("Player" + (i + 1)));
			Assert.True(Vector3.Distance(mates[i].transform.position, new Vector3(-20, 0, -20)) < 3);
		}
		Assert.True(Friend1.health == 10 && Friend2.health == 10 && Friend3.health == 10);
	}
}
