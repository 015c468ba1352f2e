/*
 * Tests the older LanderMain script in levels loaded from the menu. They cover the best time, keys
 * and fuel read from the "level-N-Best..." keys, the drag chosen by the autopilot option, the HUD
 * label, and the compass. They also cover the level order, reload, pause, menu sounds and VR
 * toggles. Game.Level boots afresh each time with its own PlayerPrefs file, so each call starts
 * from empty or freshly written options.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EarlierLanderTests
{
	[Fact]
	public void Start_reads_time_keys_and_fuel_records_sets_drag_by_flight_mode_and_starts_the_compass()
	{
		var lander = Game.Level<LanderMain>(5, () =>
		{
			PlayerPrefs.SetFloat("level-5-BestTime", 61.2f);
			PlayerPrefs.SetFloat("level-5-BestKeys", 140);
			PlayerPrefs.SetInt("autoPilot", 0);
		});
		// Fuel has no saved record in this test and comes back as 99.
		Assert.Equal((61.2f, 140f, 99f), (lander.bestTime, lander.bestKeysPressed, lander.bestFuel));
		// With autopilot off the lander gets angular drag 24 and drag 0.3. The default boot
		// further down gives 20.
		Assert.Equal((24f, 0.3f), (lander.rigidbody.angularDrag, lander.rigidbody.drag));
		Assert.True(lander.hardModeObject.activeSelf);
		Assert.Same(lander.materialMenuOn, lander.musicPlayObject.renderer.material);
		// The saved best time of 61.2 shows as "61".
		Assert.Equal("61", Game.Label("BestValue"));
		lander.transform.position = new Vector3(0, 20, 30);
		// After 2.1 s the best-value label is gone and the compass ring shows its "on" material.
		Levels.Run(2.1f);
		Assert.Null(GameObject.Find("BestValue"));
		Assert.Same(lander.materialCompassRingOn, lander.compassRingObject.renderer.material);

		lander = Game.Level<LanderMain>(5);
		// A boot with no saved records gives 999 for time and keys.
		Assert.Equal((999f, 999f, 99f), (lander.bestTime, lander.bestKeysPressed, lander.bestFuel));
		Assert.Equal(20f, lander.rigidbody.angularDrag);
		Assert.False(lander.hardModeObject.activeSelf);
	}

	[Fact]
	public void Next_level_goes_2_5_3_4_6_7_2_with_names_and_restart_pause_menu_light_sound_and_VR_work()
	{
		var lander = Game.Level<LanderMain>(2);
		var order = new List<(int, string)>();
		// Six steps from level 2 visit 5, 3, 4, 6 and 7 and come back to 2. After each step the
		// script is looked up again, because a load replaces the scene's objects.
		for (int step = 0; step < 6; step++)
		{
			lander.GotoNextLevel();
			Levels.Run(2 * Levels.FrameTime);
			order.Add((Application.loadedLevel, theOracle.currentLevelName));
			lander = Game.Script<LanderMain>();
		}
		Assert.Equal(new[] { (5, "InstaWorld"), (3, "Fleuron"), (4, "LaMancha Ridge"), (6, "Rococo Arch"), (7, "DodecaVoid"), (2, "Baby Steps") }, order);
		lander.reloadLevel();
		Levels.Run(2 * Levels.FrameTime);
		Assert.Equal(2, Application.loadedLevel);
		// The lander from before the reload no longer exists, so it converts to false.
		Assert.False(lander);

		lander = Game.Level<LanderMain>(2);
		lander.PauseTime();
		Assert.Equal(0.05f, Time.timeScale);
		// Pause divides the fixed step by 20, giving 0.02 / 20 = 0.001, just as the time scale
		// drops to 0.05. A physics step therefore still comes every 0.001 / 0.05 = 0.02 s of real
		// time.
		Assert.Equal(0.02f / 20, Time.fixedDeltaTime, 6);
		lander.UnPauseTime();
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0.02f, Time.fixedDeltaTime, 6);

		var skip = lander.musicNextObject;
		lander.ActivateMenuObject(skip);
		Assert.Same(lander.materialMenuOn, skip.renderer.material);
		Assert.Same(lander.sndTap, lander.audio.clip);

		lander.StartCoroutine(lander.PlayAudioClip(lander.sndTap, Vector3.zero, 1, 0.5f));
		Levels.Run(0.6f);
		// After 0.6 s the coroutine has created an object named "One shot audio".
		Assert.True(GameObject.Find("One shot audio"));

		// Turning Oculus on sets the camera distance to 3.6, creates the VR camera rig and saves
		// 1. Turning it off restores 5.05, unlocks the cursor and saves 0.
		lander.OculusOn();
		Assert.Equal(3.6f, CameraFollower.cameraDistance);
		Assert.True(GameObject.Find("OVRCameraController"));
		Assert.Equal(1, PlayerPrefs.GetInt("oculusMode", 0));
		lander.OculusOff();
		Assert.Equal(5.05f, CameraFollower.cameraDistance);
		Assert.False(Screen.lockCursor);
		Assert.Equal(0, PlayerPrefs.GetInt("oculusMode", 1));
	}
}
