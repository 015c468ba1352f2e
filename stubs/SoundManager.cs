// Stand-in for SoundManagerPro's SoundManager: no music is played, but it keeps which connection
// (the music set for a level) plays and whether level loads are ignored.
public static class SoundManager
{
	public static string playingConnection;
	public static bool ignoreLevelLoad;

	public static void StopMusic() => playingConnection = null;
	public static void PlayConnection(string connectionName) => playingConnection = connectionName;
	public static void SetIgnoreLevelLoad(bool ignore) => ignoreLevelLoad = ignore;
}
