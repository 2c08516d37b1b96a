using UnityEngine;
using Xunit;

public class BuildingTests : SceneTest
{
	[Fact]
	public void SkillsTogglesTheSkillsOnAndOff()
	{
		var building = Make<building3>("Building3");
		building.Skills();
		Assert.True(ScreenScript.skills);
		building.Skills();
		Assert.False(ScreenScript.skills);
	}
}
