/*
 * Keeps the game data that lasts between runs. Awake publishes the component as instance and reads
 * gamedata.json from Application.persistentDataPath, or starts from defaults when the file is
 * absent. Coin changes are saved at once, while mission counts change only in memory until a later
 * SaveGameData. Scores and achievement steps go straight to LeaderboardService.
 */
using UnityEngine;
using System;
using System.IO;
using System.Text.Json;

/// <summary>
/// What is kept between runs.
/// </summary>
public class Account_GameData
{
	public int coin;
	public int shotderbySingleBestScore;
	public int shotderbyMultiWinPoint;
	public bool tutorialComplete;
	public int[] missionCount = new int[ 5 ];
}

/// <summary>
/// Loads the game data on each scene start, saves it as JSON under Application.persistentDataPath,
/// and hands scores and achievements to the leaderboard service.
/// </summary>
public class Account_Manager : MonoBehaviour
{
	public static Account_Manager instance;
	public Account_GameData gameData;

	/// <summary>
	/// IncludeFields is needed because Account_GameData keeps its values in public fields, which
	/// System.Text.Json skips by default.
	/// </summary>
	static JsonSerializerOptions jsonOptions = new JsonSerializerOptions { IncludeFields = true };
	static string SavePath => Path.Combine( Application.persistentDataPath, "gamedata.json" );

	private void Awake()
	{
		instance = this;
		gameData = File.Exists( SavePath ) ? JsonSerializer.Deserialize< Account_GameData >( File.ReadAllText( SavePath ), jsonOptions ) : new Account_GameData();
	}

	public void SaveGameData( Action< bool > callback )
	{
		Directory.CreateDirectory( Application.persistentDataPath );
		File.WriteAllText( SavePath, JsonSerializer.Serialize( gameData, jsonOptions ) );
		callback?.Invoke( true );
	}

	public void IncrementCoin( int coin )
	{
		gameData.coin += coin;
		SaveGameData( null );
	}

	public void IncrementDailyMission( MissionType type )
	{
		// The enum value indexes missionCount, whose five slots match the five MissionType
		// members.
		gameData.missionCount[ (int)type ]++;
	}

	public void ReportScore_Shotderby( int score, string leaderboardId )
	{
		LeaderboardService.ReportScore( score, leaderboardId );
	}

	public void IncrementAchievement( string achievementId, int steps, Action< bool > callback )
	{
		LeaderboardService.IncrementAchievement( achievementId, steps, callback );
	}
}
