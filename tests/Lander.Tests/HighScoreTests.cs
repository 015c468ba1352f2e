/*
 * Tests HSController against a local ScoreServer. With the key the server expects, the "guest"
 * score is stored and the list is shown. A wrong key leads to a 403 being printed, and a server
 * that is gone leads to a printed error while "Loading Scores" stays on screen.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class HighScoreTests
{
	static GUIText Table(string url)
	{
		var table = new GameObject("High scores");
		var scores = table.AddComponent<HSController>();
		scores.addScoreUrl = url + "addscore.php?";
		scores.highscoreUrl = url + "display.php";
		return table.AddComponent<GUIText>();
	}

	[Fact]
	public void Start_posts_guest_with_a_hash_the_server_accepts_and_shows_the_servers_list()
	{
		Engine.Reset();
		// The server only accepts a hash made with this key, so a stored score shows that the
		// controller hashes with the same one.
		using var server = new ScoreServer("YOUR_SECRET_KEY");
		var text = Table(server.url);
		// The first frame shows the placeholder. The post and the fetched list appear by the
		// second, because a coroutine yielding a WWW resumes on the next frame.
		Levels.Run(Levels.FrameTime);
		Assert.Equal("Loading Scores", text.text);
		Levels.Run(Levels.FrameTime);
		Assert.Equal(new[] { ("guest", 34.11f) }, server.Scores());
		Assert.Equal("guest\t34.11\n", text.text);
	}

	[Fact]
	public void A_refused_score_or_no_server_prints_the_error_and_an_unreachable_list_keeps_the_placeholder()
	{
		Engine.Reset();
		var printed = new StringWriter();
		var console = Console.Out;
		// Console output is captured to check the printed errors, and is restored in finally even
		// when an assertion fails.
		Console.SetOut(printed);
		try
		{
			using (var server = new ScoreServer("another key"))
			{
				var refused = Table(server.url);
				Levels.Run(2 * Levels.FrameTime);
				Assert.Empty(server.Scores());
				Assert.Equal("", refused.text);
				Assert.Contains("There was an error posting the high score: 403", printed.ToString());
			}
			Engine.Reset();
			var closed = new ScoreServer("YOUR_SECRET_KEY");
			// Disposing stops the listener, so requests to its url find nothing listening there.
			closed.Dispose();
			var text = Table(closed.url);
			Levels.Run(2 * Levels.FrameTime);
			Assert.Equal("Loading Scores", text.text);
			Assert.Contains("There was an error getting the high score: ", printed.ToString());
		}
		finally
		{
			Console.SetOut(console);
		}
	}
}
