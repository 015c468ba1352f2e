/*
 * Drives the game from boot with stick and Thrust input, and checks the state Levels.Describe
 * reports. It covers starting level 7 from the menu and running a ring race to its finish menu.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void The_start_launches_level_7_from_the_menu_and_a_ring_race_to_its_finish_menu()
	{
		Game.Boot();
		Assert.Equal("level 1 | lit MenuItem 1 | no labels | speed 1", Levels.Describe());
		// Pushing the stick up once moves the lit item from MenuItem 1 to MenuItem 6.
		Levels.Stick("xbox up", 1);
		Assert.Equal("level 1 | lit MenuItem 6 | no labels | speed 1", Levels.Describe());
		Levels.Stick("xbox left", 1);
		Levels.Press("Thrust");
		Levels.Run(3);
		Assert.Equal("level 7 | lit Skin-MainMenu | BestValue 999, BestFuelValue 99.0 | speed 1", Levels.Describe());

		Game.Boot();
		// Pulling the stick down and pressing Thrust twice loads the ring race, level 26.
		Levels.Stick("xbox up", -1);
		Levels.Press("Thrust");
		Levels.Press("Thrust");
		Levels.Run(3);
		Assert.Equal(26, Application.loadedLevel);
		for (int ring = 0; ring < 4; ring++) Levels.EnterRing();
		Levels.Run(7);
		Assert.Equal(0.05f, Time.timeScale);
		Assert.Equal(new Vector3(1.6f, 1.6f, 1.6f), GameObject.Find("Pasue Menu - wrap").transform.localScale);
	}
}
