/*
 * Tests the boot path and several small scene scripts. Each test starts from a fresh engine,
 * through Game.Boot or Engine.Reset, because the engine keeps its state in statics. Frames are
 * driven with Levels.Run, and trigger and collision callbacks are fired by hand with SendMessage.
 * The tests then check the loaded level, the oracle's options, the objects spawned and the
 * rigidbody velocities.
 */
using UnityEngine;
using Xunit;

public class BootAndPropTests
{
	[Fact]
	public void Boot_keeps_the_oracle_reads_the_saved_options_and_loads_the_menu()
	{
		// Game.Boot points PlayerPrefs at a new temp file and runs this callback before
		// Levels.Boot, so these saved options exist when the boot reads them.
		Game.Boot(prefs: () =>
		{
			PlayerPrefs.SetInt("oculusMode", 1);
			PlayerPrefs.SetInt("musicPaused", 1);
		});
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(GameObject.Find("theOracle"));
		Assert.True(theOracle.prefsOculusMode);
		// autoPilot is never saved here, yet it reads true, so a missing key counts as autopilot
		// on.
		Assert.True(theOracle.prefsAutoPilot);
		Assert.True(theOracle.prefsMusicPaused);

		// With the engine reset and no boot, asking for level 7 is expected to end on level 0. Two
		// frames pass because a requested load only happens at the end of a frame.
		Engine.Reset();
		Application.LoadLevel(7);
		Levels.Run(2 * Levels.FrameTime);
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void ExplosionTrigger_explodes_at_its_place_on_the_first_entry_only()
	{
		Engine.Reset();
		var mine = new GameObject("Mine");
		mine.transform.position = new Vector3(5, 1, 2);
		mine.AddComponent<AudioSource>();
		var trigger = mine.AddComponent<ExplosionTrigger>();
		// Resources.Load names each placeholder after its path, which is why the clones found
		// below are "Blast(Clone)" and "Smoke(Clone)".
		trigger.explodePrefab = (GameObject)Resources.Load("Blast", typeof(GameObject));
		trigger.explodePrefab2 = (GameObject)Resources.Load("Smoke", typeof(GameObject));
		var lander = new GameObject("Lander v3").AddComponent<Collider>();
		Levels.Run(Levels.FrameTime);
		// The same lander enters twice. Assert.Single below proves that only the first entry
		// spawns anything.
		mine.SendMessage("OnTriggerEnter", lander);
		mine.SendMessage("OnTriggerEnter", lander);
		Assert.True(mine.audio.isPlaying);
		Assert.Equal(new Vector3(5, 1, 2), Assert.Single(Game.Named("Blast(Clone)")).transform.position);
		Assert.Equal(new Vector3(5, 1, 2), Assert.Single(Game.Named("Smoke(Clone)")).transform.position);
	}

	[Fact]
	public void HollowWind_pushes_the_player_along_its_up_axis_while_anything_stays_in_it()
	{
		Engine.Reset();
		var player = new GameObject("Lander v3").AddComponent<Rigidbody>();
		var wind = new GameObject("Wind");
		// Rotating 90 degrees about X turns the wind's up axis (0,1,0) into (0,0,1). The push
		// should therefore show only in z, with y staying 0.
		wind.transform.eulerAngles = new Vector3(90, 0, 0);
		wind.AddComponent<HollowWind>().playerObject = player.gameObject;
		var rock = new GameObject("Rock").AddComponent<Collider>();
		Levels.Run(Levels.FrameTime);
		// A frame with nothing inside the trigger leaves the player still.
		Assert.Equal(Vector3.zero, player.velocity);
		wind.SendMessage("OnTriggerStay", rock);
		// 60 a second for one 0.02 s frame, as a force over one 0.02 s physics step
		Assert.Equal(0, player.velocity.y, 5);
		Assert.Equal(60 * 0.02f * 0.02f, player.velocity.z, 5);
	}

	[Fact]
	public void ImpulseKicker_kicks_once_a_second_after_it_starts()
	{
		Engine.Reset();
		var body = new GameObject("Rock").AddComponent<Rigidbody>();
		body.gameObject.AddComponent<ImpulseKicker>();
		// After 0.96 s there is no kick yet. The next 0.1 s passes the one-second mark, and
		// exactly one kick should land.
		Levels.Run(0.96f);
		Assert.Equal(Vector3.zero, body.velocity);
		Levels.Run(0.1f);
		// Each expected velocity is the kick times the 0.02 s physics step, the same scaling as
		// the wind force above.
		Assert.Equal(new Vector3(0, 12800000, -13900000) * 0.02f, body.velocity);
		Assert.Equal(new Vector3(-1, -1, -1) * 1000000 * 0.02f, body.angularVelocity);
	}

	[Fact]
	public void PlayerChaser_tints_sizes_pulls_with_a_cap_drifts_and_is_pushed_by_the_players_particles()
	{
		Engine.Reset();
		var player = new GameObject("Lander v3").AddComponent<Rigidbody>();
		player.transform.position = new Vector3(0, 0, 100);
		var chaser = new GameObject("Chaser");
		chaser.AddComponent<Renderer>().material = new Material("Chaser");
		var body = chaser.AddComponent<Rigidbody>();
		chaser.AddComponent<PlayerChaser>();
		Levels.Run(1);
		var tint = chaser.renderer.material.color;
		// Each tint channel lands between 0.8 and 0.95, and the scale lands between 0.8 and 1.2.
		Assert.All(new[] { tint.r, tint.g, tint.b }, c => Assert.InRange(c, 0.8f, 0.95f));
		Assert.InRange(chaser.transform.localScale.x, 0.8f, 1.2f);
		// The velocity is sampled after the first second, so the next check measures one second's
		// pull on its own.
		var before = body.velocity;
		Levels.Run(1);
		// 100 away is 10000 squared, capped to 3000: a pull of 30 + 3000 / 20 toward the player
		Assert.Equal(180 * 0.02f, body.velocity.z - before.z, 4);
		Assert.Equal(0, body.velocity.x, 4);
		// After drifting, the chaser's local position has moved but stays within 0.87 of the
		// origin.
		Levels.Run(3.1f);
		Assert.NotEqual(Vector3.zero, chaser.transform.localPosition);
		Assert.InRange(chaser.transform.localPosition.magnitude, 0, 0.87f);
		// Particles from any object but the player do nothing. Particles from the player push the
		// player down by 1000 times the 0.02 s step.
		chaser.SendMessage("OnParticleCollision", new GameObject("Other"));
		Assert.Equal(Vector3.zero, player.velocity);
		chaser.SendMessage("OnParticleCollision", player.gameObject);
		Assert.Equal(new Vector3(0, -1000 * 0.02f, 0), player.velocity);
	}
}
