/*
 * Tests the 3-D main menu. Each test boots to the menu with fresh PlayerPrefs and steers it by
 * mouse position, stick moves and button presses through Levels. Levels.Lit reports which item is
 * lit. The checks cover the camera pose, the materials, the oracle's options, the saved prefs, the
 * music state and the level loads, and the saved options are also read back by a later boot.
 */
using System;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// This is the centre of the default 1280 by 720 screen. A ray from here hits grid item 13.
	/// </summary>
	static readonly Vector3 ScreenCentre = new Vector3(640, 360, 0);

	static MenuController Menu(Action prefs = null)
	{
		Game.Boot(prefs: prefs);
		return Game.Script<MenuController>();
	}

	static void Moves(params (string axis, float value)[] moves)
	{
		foreach (var move in moves) Levels.Stick(move.axis, move.value);
	}

	/// <summary>
	/// On "xbox up", -1 counts as up and 1 as down. On "xbox left", -1 counts as left.
	/// </summary>
	static readonly (string, float) Up = ("xbox up", -1), Down = ("xbox up", 1), Left = ("xbox left", -1), Right = ("xbox left", 1);

	[Fact]
	public void Start_sets_the_pose_lights_index_1_and_the_toggles_and_the_music_by_the_saved_options()
	{
		// The music is set playing with level loads not ignored, so the checks below show that
		// Start stops it (music saved as paused) and turns ignoring on.
		SoundManager.PlayConnection("level-mainmenu");
		SoundManager.SetIgnoreLevelLoad(false);
		var menu = Menu(() =>
		{
			PlayerPrefs.SetInt("autoPilot", 0);
			PlayerPrefs.SetInt("musicPaused", 1);
		});
		// This is the pose without Oculus. With Oculus on it becomes the second pose, the cursor
		// is locked and the main camera is disabled.
		Assert.Equal(new Vector3(203.252f, 29.502f, 149.012f), menu.transform.position);
		Assert.True(Screen.showCursor);
		Assert.False(Screen.lockCursor);
		Assert.Same(menu.materialMenuOn, menu.xObject[1].renderer.material);
		// The lit item 1 sits 0.3 above item 2, and it drops back level with item 2 once it is
		// unlit.
		Assert.Equal(0.3f, menu.xObject[1].transform.localPosition.y - menu.xObject[2].transform.localPosition.y, 3);
		Assert.Same(menu.materialMenuOn, menu.menuOculusOffObject.renderer.material);
		Assert.Same(menu.materialMenuOff, menu.menuOculusOnObject.renderer.material);
		Assert.Same(menu.materialMenuOn, menu.menuFlightHardObject.renderer.material);
		Assert.Same(menu.materialMenuOff, menu.menuFlightNormalObject.renderer.material);
		Assert.Same(menu.materialMenuOn, menu.menuMusicOffObject.renderer.material);
		Assert.Same(menu.materialMenuOff, menu.menuMusicOnObject.renderer.material);
		Assert.Null(SoundManager.playingConnection);
		Assert.True(SoundManager.ignoreLevelLoad);

		menu = Menu(() => PlayerPrefs.SetInt("oculusMode", 1));
		Assert.Equal(new Vector3(192.9205f, 19.20511f, 158.5f), menu.transform.position);
		Assert.True(Screen.lockCursor);
		Assert.False(menu.camMainObject.GetComponent<Camera>().enabled);
		Assert.Same(menu.materialMenuOn, menu.menuOculusOnObject.renderer.material);
	}

	[Fact]
	public void Pointing_lights_the_item_hit_moves_the_cursor_there_and_parks_it_when_nothing_is_hit()
	{
		var menu = Menu();
		// Before any pointing the cursor is parked at y -20000, and it returns there whenever the
		// ray hits nothing.
		Assert.Equal(new Vector3(0, -20000, 0), menu.oculusCursor.transform.position);
		Input.mousePosition = ScreenCentre;
		Levels.Run(2 * Levels.FrameTime);
		var centre = menu.xObject[13];
		Assert.Same(centre, Levels.Lit());
		// The cursor is placed 0.5 from the hit item, and the level screen shows that item's
		// picture.
		Assert.Equal(0.5f, Vector3.Distance(centre.transform.position, menu.oculusCursor.transform.position), 3);
		Assert.Same(menu.levelScreen[13], menu.levelScreenObject.renderer.material);
		Assert.Equal("MenuItem 1", menu.xObject[1].renderer.material.name);
		Assert.Equal(menu.xObject[2].transform.localPosition.y, menu.xObject[1].transform.localPosition.y, 3);
		Input.mousePosition = Vector3.zero;
		Levels.Run(Levels.FrameTime);
		Assert.Equal(new Vector3(0, -20000, 0), menu.oculusCursor.transform.position);

		menu = Menu(() => PlayerPrefs.SetInt("oculusMode", 1));
		// In Oculus mode item 13 is lit without the mouse being moved.
		Assert.Same(menu.xObject[13], Levels.Lit());
	}

	[Fact]
	public void Gamepad_moves_by_the_grid_maps_past_a_dead_zone_one_move_per_0_2_s_until_Thrust_hands_back_to_the_mouse()
	{
		var menu = Menu();
		Moves(Down);
		Input.mousePosition = ScreenCentre;
		Levels.Run(0.1f);
		Assert.Same(menu.xObject[6], Levels.Lit());
		Moves(Left);
		Assert.Same(menu.xObject[31], Levels.Lit());
		// 0.15 lies inside the dead zone, so half a second of it leaves item 31 lit.
		Input.SetAxis("xbox up", 0.15f);
		Levels.Run(0.5f);
		Assert.Same(menu.xObject[31], Levels.Lit());
		// Holding full up for 0.3 s ends on item 25.
		Input.SetAxis("xbox up", -1);
		Levels.Run(0.3f);
		Input.SetAxis("xbox up", 0);
		Assert.Same(menu.xObject[25], Levels.Lit());
		Moves(Down);
		// Thrust hands control back to the mouse, which is still at the centre, so item 13 lights.
		Levels.Press("Thrust");
		Assert.Same(menu.xObject[13], Levels.Lit());

		// With the mouse pointing at nothing, the stick steers again.
		Input.mousePosition = Vector3.zero;
		Moves(Up, Up, Up);
		Levels.Press("xbox thrust");
		Assert.Same(menu.xObject[41], Levels.Lit());
		Moves(Down, Right, Up);
		Assert.Same(menu.xObject[42], Levels.Lit());
	}

	[Fact]
	public void Launching_time_button_3_loads_it_2_5_s_later_once_and_keeps_only_its_button()
	{
		var menu = Menu();
		// Two moves right from item 1 reach time-level button 3, whose particles start. Items 2
		// and 25 are destroyed while 41 remains.
		Moves(Right, Right);
		Levels.Press("Thrust");
		Assert.True(menu.xObject[3].particleSystem.isPlaying);
		Assert.False(menu.xObject[2]);
		Assert.False(menu.xObject[25]);
		Assert.True(menu.xObject[41]);
		// Quit is moved in front of the camera so the centre ray hits it. Clicking it during the
		// launch does not quit.
		menu.menuQuit.transform.localPosition = new Vector3(0, 0, 10);
		Input.mousePosition = ScreenCentre;
		Levels.Run(Levels.FrameTime);
		Assert.Same(menu.menuQuit, Levels.Lit());
		Levels.Press("mouse 0");
		Assert.False(Engine.quit);
		// At 1.9 s the menu is still loaded and the camera follower is on. The next 0.6 s passes
		// 2.5 s and loads level 3.
		Levels.Run(1.9f);
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(menu.camMainObject.GetComponent<CameraFollower>().enabled);
		Levels.Run(0.6f);
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(3, theOracle.currentLevelID);
	}

	[Fact]
	public void Help_opens_on_its_page_turns_pages_with_a_wrap_and_Back_returns_to_the_grid()
	{
		var menu = Menu();
		// Thrust on the start item opens the help screen at page 1 with Next lit.
		Levels.Press("Thrust");
		Assert.True(menu.menuTVObject.activeSelf);
		Assert.False(menu.menuLevelsObject.activeSelf);
		Assert.False(menu.menuOptionsObject.activeSelf);
		Assert.Same(menu.help1Material, menu.menuScreenObject.renderer.material);
		Assert.Same(menu.menuNext, Levels.Lit());
		// Seven presses on Next reach page 8, and an eighth wraps round to page 1.
		for (int page = 2; page <= 8; page++) Levels.Press("Thrust");
		Assert.Same(menu.help8Material, menu.menuScreenObject.renderer.material);
		Levels.Press("Thrust");
		Assert.Same(menu.help1Material, menu.menuScreenObject.renderer.material);
		// One move left from Next reaches Back, which returns to the time grid with item 1 lit.
		Moves(Left);
		Levels.Press("Thrust");
		Assert.False(menu.menuTVObject.activeSelf);
		Assert.True(menu.menuLevelsTimeObject.activeInHierarchy);
		Assert.True(menu.menuOptionsObject.activeSelf);
		Assert.Same(menu.xObject[1], Levels.Lit());
		Moves(Left, Down, Down, Down);
		Assert.Same(menu.menuHelp, Levels.Lit());
		Levels.Press("Thrust");
		// Opened from the Help button, help starts on page 4.
		Assert.Same(menu.help4Material, menu.menuScreenObject.renderer.material);
	}

	[Fact]
	public void Mode_buttons_show_and_light_their_grid_recolour_the_box_and_Back_returns_to_it()
	{
		var menu = Menu();
		// Up from item 1 reaches the ring-mode button. It shows the ring grid, lights 41, marks
		// button 27 on and turns the box green.
		Moves(Up);
		Levels.Press("Thrust");
		Assert.False(menu.menuLevelsTimeObject.activeSelf);
		Assert.True(menu.menuLevelsRingObject.activeSelf);
		Assert.Same(menu.xObject[41], Levels.Lit());
		Assert.Same(menu.materialMenuOn, menu.xObject[27].renderer.material);
		Assert.Same(menu.materialMenuOff, menu.xObject[26].renderer.material);
		Assert.Same(menu.tvBoxGreenMaterial, menu.menuLevelsObject.renderer.material);
		// This path goes to Help and then Back, which returns to the ring grid rather than the
		// time grid.
		Moves(Left, Down, Down, Down);
		Levels.Press("Thrust");
		Moves(Left);
		Levels.Press("Thrust");
		Assert.True(menu.menuLevelsRingObject.activeInHierarchy);
		Assert.Same(menu.xObject[41], Levels.Lit());
		// Two moves up from 41 reach the time-mode button, which restores the time grid, lights
		// item 1 and turns the box blue.
		Moves(Up, Up);
		Levels.Press("Thrust");
		Assert.True(menu.menuLevelsTimeObject.activeSelf);
		Assert.False(menu.menuLevelsRingObject.activeSelf);
		Assert.Same(menu.xObject[1], Levels.Lit());
		Assert.Same(menu.materialMenuOn, menu.xObject[26].renderer.material);
		Assert.Same(menu.materialMenuOff, menu.xObject[27].renderer.material);
		Assert.Same(menu.tvBoxBlueMaterial, menu.menuLevelsObject.renderer.material);
	}

	[Fact]
	public void Options_set_the_oracle_save_relight_drive_the_music_and_are_read_at_the_next_boot()
	{
		var menu = Menu();
		// This path reaches the normal-flight button, which turns autopilot off, saves 0 and
		// lights the other button.
		Moves(Left, Down, Left);
		Levels.Press("Thrust");
		Assert.False(theOracle.prefsAutoPilot);
		Assert.Equal(0, PlayerPrefs.GetInt("autoPilot", 1));
		Assert.Same(menu.materialMenuOff, menu.menuFlightNormalObject.renderer.material);
		// Music off saves 1 and stops the music. Music on then plays the main-menu connection
		// again.
		Moves(Down, Right);
		Levels.Press("Thrust");
		Assert.True(theOracle.prefsMusicPaused);
		Assert.Equal(1, PlayerPrefs.GetInt("musicPaused", 0));
		Assert.Null(SoundManager.playingConnection);
		Moves(Left);
		Levels.Press("Thrust");
		Assert.False(theOracle.prefsMusicPaused);
		Assert.Equal("level-mainmenu", SoundManager.playingConnection);
		Assert.Same(menu.materialMenuOff, menu.menuMusicOffObject.renderer.material);
		// Oculus on saves 1 and moves to the VR pose. The "Oculus" button toggles it, and "Pause"
		// turns it off, restoring the normal pose.
		Moves(Up, Up);
		Levels.Press("Thrust");
		Assert.True(theOracle.prefsOculusMode);
		Assert.Equal(1, PlayerPrefs.GetInt("oculusMode", 0));
		Assert.Same(menu.materialMenuOff, menu.menuOculusOffObject.renderer.material);
		Assert.Equal(new Vector3(192.9205f, 19.20511f, 158.5f), menu.transform.position);
		Levels.Press("Oculus");
		Assert.False(theOracle.prefsOculusMode);
		Assert.Equal(0, PlayerPrefs.GetInt("oculusMode", 1));
		Levels.Press("Oculus");
		Assert.True(theOracle.prefsOculusMode);
		Levels.Press("Pause");
		Assert.False(theOracle.prefsOculusMode);
		Assert.Equal(new Vector3(203.252f, 29.502f, 149.012f), menu.transform.position);

		// The in-memory option is set to true, and a new boot reads back the saved 0 and sets it
		// to false.
		theOracle.prefsAutoPilot = true;
		Levels.Boot();
		Assert.False(theOracle.prefsAutoPilot);
	}

	[Fact]
	public void Quit_ends_the_game()
	{
		Menu();
		// Left and four moves down reach Quit, which sets the engine's quit flag.
		Moves(Left, Down, Down, Down, Down);
		Levels.Press("Thrust");
		Assert.True(Engine.quit);
	}
}
