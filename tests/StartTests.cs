using UnityEngine;
using Xunit;

// The jobs a player runs from the start, through the start's own scene and commands.
public class StartTests
{
	[Fact]
	public void TitleThenATapStartsTheGameAndATapOnAFloorSummonsAHero()
	{
		TestGame.Start();
		Assert.Equal("START", TestGame.Screen("loadCanvas/startText"));
		TestGame.Play();
		Assert.Null(TestGame.Screen("loadCanvas/startText"));
		Assert.Equal("0/1", TestGame.Screen("TopInfoUITextMana/heroText"));
		Program.Run("tap 360 700");
		Assert.Equal("1/1", TestGame.Screen("TopInfoUITextMana/heroText"));
	}
}
