using UnityEngine;
using Xunit;

public class EnemyTests : SceneTest
{
	static EnemySoldat MakeSoldier(float x, float z)
	{
		var o = Put("Soldier", x, z, "Enemy");
		o.AddComponent<NavMeshAgent>();
		o.AddComponent<Animator>();
		o.AddComponent<Collider>();
		var soldier = Scene.Fill(o.AddComponent<EnemySoldat>());
		soldier.Plastic = Scene.Prefab("Plastic");
		soldier.MoneyGM = Scene.Prefab("Money");
		soldier.theShot = Scene.Prefab("Shot");
		return soldier;
	}

	static void Hit(Component target, string tag)
	{
		target.gameObject.SendMessage("OnCollisionEnter", new Collision(new GameObject(tag) { tag = tag }));
	}

	[Fact]
	public void EachSoldierKilledGivesItsHundredXPOnce()
	{
		Put("Player", 100, 100, "Player");
		var first = MakeSoldier(0, 0);
		var second = MakeSoldier(50, 0);
		Run(1);
		Hit(first, "Exp");
		Run(40);
		Hit(second, "Exp");
		Run(40);
		Assert.Equal(200, ScreenScript.XP);
	}
}
