// Stand-ins for the ad service, the leaderboard and achievement service and the real-time match
// service: no network; they print what they are sent, and the opponent's messages come from the host.
using System;

public class AdManager
{
	public static AdManager instance = new AdManager();
	public void View_banner_ad() { Console.WriteLine( "ad: banner" ); }
	public void View_inter_ad() { Console.WriteLine( "ad: interstitial" ); }
}

public static class LeaderboardService
{
	public static void ReportScore( long score, string leaderboardId ) { Console.WriteLine( "leaderboard " + leaderboardId + ": " + score ); }

	public static void IncrementAchievement( string achievementId, int steps, Action< bool > callback )
	{
		Console.WriteLine( "achievement " + achievementId + " +" + steps );
		callback?.Invoke( true );
	}
}

public interface IMatchListener
{
	void OnRoomConnected( bool isHost );
	void OnMessageReceived( string text );
}

/// <summary>A room of the local player and one opponent; the local side always hosts.</summary>
public static class MatchService
{
	static IMatchListener listener;

	public static void CreateRoom( IMatchListener roomListener )
	{
		listener = roomListener;
		listener.OnRoomConnected( true );
	}

	public static void Send( string text ) { Console.WriteLine( "net> " + text ); }
	public static void Receive( string text ) { listener?.OnMessageReceived( text ); }
}
