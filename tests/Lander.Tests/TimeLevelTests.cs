/*
 * Exercises LanderMain3, the script for timed pad levels. The tests cover the start screen, random
 * pad placement, generated terrain, the compass ring, the pause menu and slowed time. They also
 * cover the finish and crash screens, fire and blast effects, level changes, one-shot sounds and
 * VR mode. State shared between calls is read back directly: PlayerPrefs, Time settings, and the
 * statics LanderMain3.autoPilot, LanderMain3.gamePaused, theOracle.currentLevelID and the
 * CameraFollower offsets.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class TimeLevelTests
{
	/// <summary>
	/// Loads a level by number and returns its LanderMain3, optionally seeding PlayerPrefs first.
	/// </summary>
	static LanderMain3 Level(int level, Action prefs = null) => Game.Level<LanderMain3>(level, prefs);

	[Fact]
	public void Start_shows_the_saved_records_for_2_s_and_sets_up_by_the_options()
	{
		// A connection is playing before the level starts. Because musicPaused is 1, starting the
		// level must leave SoundManager.playingConnection null.
		SoundManager.PlayConnection("level-7");
		var lander = Level(7, () =>
		{
			PlayerPrefs.SetFloat("level-7-BestTime", 42.4f);
			PlayerPrefs.SetFloat("level-7-BestFuel", 12.34f);
			PlayerPrefs.SetInt("musicPaused", 1);
			PlayerPrefs.SetInt("autoPilot", 0);
		});
		// The time shows whole seconds (42.4 becomes "42") and the fuel one decimal (12.34 becomes
		// "12.3").
		Assert.Equal("42", Game.Label("BestValue"));
		Assert.Equal("12.3", Game.Label("BestFuelValue"));
		Assert.Same(lander.materialMenuOn, GameObject.Find("skin-pause").renderer.material);
		Assert.Null(SoundManager.playingConnection);
		// With autoPilot saved as 0, the hard-mode object is active and the static flag is false.
		Assert.True(lander.hardModeObject.activeSelf);
		Assert.False(LanderMain3.autoPilot);
		Assert.True(GameObject.Find("Main Camera").GetComponent<Camera>().enabled);
		foreach (var hidden in new[] { "pad text - your time wrap", "pad text - new best time", "pad text - your Fuel wrap", "pad text - new best Fuel", "targetTransporting", "OVRCameraController" })
			Assert.Null(GameObject.Find(hidden));
		Assert.Same(lander.materialMenuOn, GameObject.Find("Skin-MainMenu").renderer.material);
		Levels.Run(2.1f);
		Assert.Null(GameObject.Find("BestValue"));
		Assert.Null(GameObject.Find("BestFuelValue"));
	}

	[Fact]
	public void Random_pads_stand_on_four_different_markers_which_are_then_removed()
	{
		// Level 20 places its four pads on distinct markers chosen from six at x 100 to 600. The
		// markers tagged PadPlace are then removed.
		Level(20);
		var places = new[] { "1", "2", "3", "Final" }.Select(pad => GameObject.Find("Pad - Pad " + pad).transform.position.x).ToArray();
		Assert.Equal(4, places.Distinct().Count());
		Assert.All(places, x => Assert.Contains(x, new[] { 100f, 200f, 300f, 400f, 500f, 600f }));
		Assert.Empty(GameObject.FindGameObjectsWithTag("PadPlace"));
	}

	[Fact]
	public void Generated_terrain_keeps_heights_weights_grass_pads_trees_and_rocks_in_bounds_and_on_the_ground()
	{
		Level(11);
		var terrain = GameObject.Find("Terrain").GetComponent<Terrain>();
		var data = terrain.terrainData;
		// Heights are normalized, so every sample must lie from 0 to 1.
		Assert.All(data.GetHeights(0, 0, data.heightmapWidth, data.heightmapHeight).Cast<float>(), h => Assert.InRange(h, 0f, 1f));
		var weights = data.GetAlphamaps(0, 0, data.alphamapWidth, data.alphamapHeight);
		// In every alphamap cell the four texture weights must sum to 1, to 4 decimal places.
		for (int r = 0; r < data.alphamapHeight; r++)
			for (int c = 0; c < data.alphamapWidth; c++)
				Assert.Equal(1, Enumerable.Range(0, 4).Sum(k => weights[r, c, k]), 4);
		var pads = new[] { "Pad 1", "Pad 2", "Pad 3", "Pad Final", "Home" }.Select(pad => GameObject.Find("Pad - " + pad).transform.position).ToArray();
		// Grass is placed before the pads' clearings flatten the ground, so cells near a pad are left out.
		int size = data.detailWidth, grass = 0;
		// Grass is checked across three detail layers.
		for (int layer = 0; layer < 3; layer++)
		{
			var detail = data.GetDetailLayer(0, 0, size, size, layer);
			for (int r = 0; r < size; r++)
				for (int c = 0; c < size; c++)
					if (detail[r, c] > 0 && pads.All(p => Math.Abs(p.z / 2000 * size - r) > 8 || Math.Abs(p.x / 2000 * size - c) > 8))
					{
						grass++;
						// GetSteepness takes normalized coordinates, hence the division by size -
						// 1. Any counted grass must stand on a slope under 30 degrees.
						Assert.True(data.GetSteepness(c / (size - 1f), r / (size - 1f)) < 30);
					}
		}
		Assert.True(grass > 0);
		// The Home pad must sit on the terrain surface, to 2 decimal places.
		Assert.Equal(terrain.SampleHeight(pads[4]), pads[4].y, 2);
		var clones = Object.FindObjectsOfType(typeof(Transform)).Select(t => ((Transform)t).gameObject).Where(g => g.name.EndsWith("(Clone)")).ToArray();
		// Spawned clones must number between 18 and 147.
		Assert.InRange(clones.Length, 13 + 5, 20 * 7 + 7);
		Assert.All(clones, g => Assert.Equal(terrain.SampleHeight(g.transform.position), g.transform.position.y, 2));
	}

	[Fact]
	public void Compass_ring_lights_within_4_units_of_the_next_pad_across_the_ground()
	{
		var lander = Level(7);
		// Per the test name, only distance across the ground counts, so standing 50 units up still
		// lights the ring. Moving to x 5 at ground level turns it off.
		lander.transform.position = new Vector3(3, 50, 30);
		Levels.Run(0.5f);
		Assert.Same(lander.materialCompassRingOn, lander.compassRingObject.renderer.material);
		lander.transform.position = new Vector3(5, 0, 30);
		Levels.Run(0.5f);
		Assert.Same(lander.materialCompassRingOff, lander.compassRingObject.renderer.material);
	}

	[Fact]
	public void Pause_menu_lights_and_raises_one_item_at_a_time_with_a_tap()
	{
		var lander = Level(7);
		GameObject first = GameObject.Find("Skin-MainMenu"), next = GameObject.Find("skin-skip");
		float firstY = first.transform.position.y, nextY = next.transform.position.y;
		// Activating an item lights it, raises it by 0.3 and plays sndTap. The previously active
		// item is lowered by 0.3 and gets back its material named "Skin-MainMenu".
		lander.ActivateMenuObject(next);
		Assert.Same(lander.materialMenuOn, next.renderer.material);
		Assert.Equal(nextY + 0.3f, next.transform.position.y, 4);
		Assert.Equal("Skin-MainMenu", first.renderer.material.name);
		Assert.Equal(firstY - 0.3f, first.transform.position.y, 4);
		Assert.Same(lander.sndTap, lander.audio.clip);
		Assert.True(lander.audio.isPlaying);
	}

	[Fact]
	public void Slow_time_and_back()
	{
		var lander = Level(7);
		lander.PauseTime();
		// Slowed time scales each setting by 0.05: fixedDeltaTime goes from 0.03 to 0.0015, and
		// maximumDeltaTime from 0.3333333 to 0.01666665.
		Assert.Equal((0.05f, 0.0015f, 0.01666665f), (Time.timeScale, Time.fixedDeltaTime, Time.maximumDeltaTime));
		lander.UnPauseTime();
		Assert.Equal((1f, 0.03f, 0.3333333f), (Time.timeScale, Time.fixedDeltaTime, Time.maximumDeltaTime));
	}

	[Fact]
	public void Finish_and_crash_screens_show_the_enlarged_menu_slow_time_and_show_the_cursors()
	{
		var lander = Level(7);
		var menu = GameObject.Find("Pasue Menu - wrap");
		// The menu is hidden first, so the assertion shows that Winner itself reactivates it.
		menu.SetActive(false);
		lander.Winner();
		Assert.True(menu.activeSelf);
		Assert.Equal(new Vector3(1.6f, 1.6f, 1.6f), menu.transform.localScale);
		Assert.Equal(0.05f, Time.timeScale);
		Assert.True(GameObject.Find("OculusCursor"));
		Assert.True(Screen.showCursor);

		// With oculusMode saved as 1, the crash screen shows only OculusCursor and keeps the
		// system cursor hidden.
		lander = Level(7, () => PlayerPrefs.SetInt("oculusMode", 1));
		lander.GoodbyeCruelWorld();
		Assert.True(LanderMain3.gamePaused);
		Assert.Equal(new Vector3(1.6f, 1.6f, 1.6f), GameObject.Find("Pasue Menu - wrap").transform.localScale);
		Assert.Equal(0.05f, Time.timeScale);
		Assert.True(GameObject.Find("OculusCursor"));
		Assert.False(Screen.showCursor);
	}

	[Fact]
	public void Fire_and_blast_ride_on_the_lander_for_15_s_and_the_blast_sounds_and_kicks_it_up()
	{
		var lander = Level(7);
		// Both effects must be parented to the lander. The blast plays sndGoBoom and leaves an
		// upward velocity between 12 and 60.
		lander.StartFire();
		lander.GoBoom();
		GameObject fire = GameObject.Find("landerFire(Clone)"), blast = GameObject.Find("landerBoom(Clone)");
		Assert.Same(lander.transform, fire.transform.parent);
		Assert.Same(lander.transform, blast.transform.parent);
		Assert.Same(lander.sndGoBoom, lander.audio.clip);
		Assert.InRange(lander.rigidbody.velocity.y, 600 * 0.02f, 3000 * 0.02f);
		// At 14.9 s both effects still exist; by 15.1 s they are destroyed.
		Levels.Run(14.9f);
		Assert.True(fire);
		Levels.Run(0.2f);
		Assert.False(fire);
		Assert.False(blast);
	}

	[Fact]
	public void Next_level_restores_time_follows_the_transport_and_loads_1_5_s_later_35_wraps_and_restart_reloads()
	{
		var lander = Level(7);
		// Starting from slowed time shows that GotoNextLevel restores a scale of 1. It removes the
		// menu items, points the camera at targetTransporting, and loads level 8 between 1.4 s and
		// 1.6 s later.
		lander.PauseTime();
		lander.StartCoroutine(lander.GotoNextLevel());
		Assert.Null(GameObject.Find("Skin-MainMenu"));
		Assert.Null(GameObject.Find("skin-music"));
		Assert.Equal(1, Time.timeScale);
		Assert.Same(GameObject.Find("targetTransporting").transform, GameObject.Find("Main Camera").GetComponent<CameraFollower>().target);
		Levels.Run(1.4f);
		Assert.Equal(7, Application.loadedLevel);
		Levels.Run(0.2f);
		Assert.Equal(8, Application.loadedLevel);

		lander = Game.Script<LanderMain3>();
		// From level id 35 the next level is level 1.
		theOracle.currentLevelID = 35;
		lander.StartCoroutine(lander.GotoNextLevel());
		Levels.Run(1.6f);
		Assert.Equal(1, Application.loadedLevel);

		lander = Level(9);
		// ReloadLevel loads level 9 again within two frames, destroying the old script and
		// creating a new one.
		lander.ReloadLevel();
		Levels.Run(2 * Levels.FrameTime);
		Assert.Equal(9, Application.loadedLevel);
		Assert.False(lander);
		Assert.NotNull(Game.Script<LanderMain3>());
	}

	[Fact]
	public void One_shot_sound_plays_at_its_place_after_the_delay_and_goes_when_the_clip_ends()
	{
		var lander = Level(7);
		// The third argument shows up as the volume and the fourth as the delay: the player is
		// absent at 0.9 s and present at 1.1 s. It is gone one second later, once the one-second
		// clip ends.
		lander.StartCoroutine(lander.PlayAudioClip(new AudioClip("chime", 1), new Vector3(1, 2, 3), 0.5f, 1));
		Levels.Run(0.9f);
		Assert.Null(GameObject.Find("One shot audio"));
		Levels.Run(0.2f);
		var player = GameObject.Find("One shot audio");
		Assert.Equal(new Vector3(1, 2, 3), player.transform.position);
		Assert.Equal(("chime", 0.5f, true), (player.audio.clip.name, player.audio.volume, player.audio.isPlaying));
		Levels.Run(1);
		Assert.False(player);
	}

	[Fact]
	public void VR_on_and_off_set_the_follow_camera_rig_saved_mode_and_cursor()
	{
		var lander = Level(7);
		var camera = GameObject.Find("Main Camera");
		// OculusOn sets both camera offsets to height 2.03 and the distance to 3.6. It saves the
		// mode, locks the cursor and disables the main camera. After one frame the camera stands
		// at lander + (0, 2.03, -3.6).
		lander.OculusOn();
		Assert.Equal((new Vector3(0, 2.03f, 0), new Vector3(0, 2.03f, 0), 3.6f), (CameraFollower.cameraTargetOffset, CameraFollower.cameraOffset, CameraFollower.cameraDistance));
		Assert.True(GameObject.Find("OVRCameraController"));
		Assert.False(camera.GetComponent<Camera>().enabled);
		Assert.Equal(1, PlayerPrefs.GetInt("oculusMode", 0));
		Assert.True(Screen.lockCursor);
		Levels.Run(Levels.FrameTime);
		Assert.Equal(0, Vector3.Distance(lander.transform.position + new Vector3(0, 2.03f, -3.6f), camera.transform.position), 4);
		// OculusOff restores a camera offset height of 3.5 and a distance of 5.05, re-enables the
		// main camera and unlocks the cursor.
		lander.OculusOff();
		Assert.Equal((new Vector3(0, 2.03f, 0), new Vector3(0, 3.5f, 0), 5.05f), (CameraFollower.cameraTargetOffset, CameraFollower.cameraOffset, CameraFollower.cameraDistance));
		Assert.Null(GameObject.Find("OVRCameraController"));
		Assert.True(camera.GetComponent<Camera>().enabled);
		Assert.Equal(0, PlayerPrefs.GetInt("oculusMode", 1));
		Assert.False(Screen.lockCursor);
	}
}
