/*
 * Exercises the ring-race level script LanderMainRR. Each test loads a level through Game.Level,
 * optionally passing an action that seeds PlayerPrefs such as a stored best time. It then drives
 * the race by simulating ring entries and advancing time with Levels.Run, and checks ring effects,
 * saved times and on-screen labels.
 */
using UnityEngine;
using Xunit;

public class RingRaceTests
{
	/// <summary>
	/// Returns the renderer of a ring's "RingInner" child. Its material turns red on the ring to
	/// fly through next and green once that ring is passed.
	/// </summary>
	static Renderer Inner(LanderMainRR race, int ring) => race.rings[ring].transform.Find("RingInner").gameObject.renderer;

	/// <summary>
	/// Simulates flying through a ring by sending OnTriggerEnter to the race object with that
	/// ring's inner collider, so no physics step is needed.
	/// </summary>
	static void Enter(LanderMainRR race, int ring) =>
		race.gameObject.SendMessage("OnTriggerEnter", race.rings[ring].transform.Find("RingInner").gameObject.GetComponent<Collider>());

	[Fact]
	public void Start_lights_the_first_ring_and_shows_the_best_time_for_2_s()
	{
		// A stored best of 80.4 must be shown as "80", so the label carries whole seconds only.
		var race = Game.Level<LanderMainRR>(26, () => PlayerPrefs.SetFloat("level-26-BestTime", 80.4f));
		Assert.True(race.rings[0].particleSystem.isPlaying);
		Assert.Same(race.materialIndicatorRed, Inner(race, 0).material);
		Assert.False(race.rings[1].particleSystem.isPlaying);
		Assert.Equal("80", Game.Label("BestValue"));
		Assert.True(GameObject.Find("Main Camera").GetComponent<Camera>().enabled);
		foreach (var hidden in new[] { "pad text - your time wrap", "pad text - new best time", "targetTransporting", "OculusCursor" })
			Assert.Null(GameObject.Find(hidden));
		// 2.1 s is just past the 2 s the best-time label stays up.
		Levels.Run(2.1f);
		Assert.Null(GameObject.Find("BestValue"));
	}

	[Fact]
	public void Rings_count_only_in_order()
	{
		var race = Game.Level<LanderMainRR>(27);
		// Entering ring 1 before ring 0 is ignored, so ring 0 stays lit and ring 1 stays dark.
		Enter(race, 1);
		Assert.True(race.rings[0].particleSystem.isPlaying);
		Assert.False(race.rings[1].particleSystem.isPlaying);
		Enter(race, 0);
		Assert.False(race.rings[0].particleSystem.isPlaying);
		Assert.Same(race.materialIndicatorGreen, Inner(race, 0).material);
		Assert.True(race.rings[0].audio.isPlaying);
		Assert.True(race.rings[1].particleSystem.isPlaying);
		Assert.Same(race.materialIndicatorRed, Inner(race, 1).material);
	}

	[Fact]
	public void Last_ring_saves_a_better_time_keeps_a_worse_one_and_opens_the_finish_menu_7_s_later()
	{
		// A stored best of 500 is worse than any run here, so the first finish must replace it.
		Game.Level<LanderMainRR>(28, () => PlayerPrefs.SetFloat("level-28-BestTime", 500));
		Levels.Run(1);
		// After one second of running, four ring entries finish the race, so the saved time falls
		// between 1 and 1.2.
		for (int ring = 0; ring < 4; ring++) Levels.EnterRing();
		var time = PlayerPrefs.GetFloat("level-28-BestTime");
		Assert.InRange(time, 1f, 1.2f);
		Assert.Equal("1", Game.Label("BestValue"));
		Assert.True(GameObject.Find("pad text - your time wrap"));
		Assert.True(GameObject.Find("pad text - new best time"));
		Assert.True(GameObject.Find("fireworksPrefab(Clone)"));
		Assert.True(GameObject.Find("One shot audio"));
		// An extra entry one second after the finish leaves the saved time unchanged.
		Levels.Run(1);
		Levels.EnterRing();
		Assert.Equal(time, PlayerPrefs.GetFloat("level-28-BestTime"));
		// The finish was 1 s earlier, so 5.5 s more makes 6.5 s and time is still normal. The
		// further 0.6 s passes 7 s, which opens the menu at scale 1.6 with time slowed to 0.05.
		Levels.Run(5.5f);
		Assert.Equal(1, Time.timeScale);
		Levels.Run(0.6f);
		Assert.Equal(0.05f, Time.timeScale);
		Assert.Equal(new Vector3(1.6f, 1.6f, 1.6f), GameObject.Find("Pasue Menu - wrap").transform.localScale);

		// A stored best of 0.5 beats any run, so it is kept and the "new best time" text stays
		// hidden.
		Game.Level<LanderMainRR>(28, () => PlayerPrefs.SetFloat("level-28-BestTime", 0.5f));
		Levels.Run(1);
		for (int ring = 0; ring < 4; ring++) Levels.EnterRing();
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("level-28-BestTime"));
		Assert.True(GameObject.Find("pad text - your time wrap"));
		Assert.Null(GameObject.Find("pad text - new best time"));
	}
}
