using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
	[Fact]
	public void IntroTurnsAndAfterEndTimeAsksForTheMainMenu()
	{
		var intro = Make<into>("Intro");
		intro.EndTime = 2;
		Run(10);
		Assert.Null(Application.requested);
		// 80 degrees a second about y: after 1 s the rotation's y is sin(40 degrees).
		Assert.Equal(0.643f, intro.transform.rotation.y, 0.01f);
		Run(11);
		Assert.Equal("MainMenu", Application.requested);
	}
}
