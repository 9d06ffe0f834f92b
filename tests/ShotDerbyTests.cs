/*
 * Runs the shot derby game through host commands and checks the text it prints. Each test points
 * the save path at a fresh temp folder, seeds Random and sends Console output into a buffer before
 * the host starts. Commands then go in through Play, and assertions read the buffer. Tests run one
 * at a time because they share the game and account singletons and the process-wide Console.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

/// <summary>
/// Each test drives the program through the host's commands, on a save folder of its own, and
/// reads the screen (what the labels and the service stand-ins print).
/// </summary>
public class ShotDerbyTests
{
	/// <summary>
	/// Collects everything written to Console after Start redirects it; it is cleared only where a
	/// test needs just the newest output.
	/// </summary>
	StringWriter screen = new StringWriter();
	/// <summary>
	/// xUnit builds a new instance for each test, so each test gets its own save folder, while a
	/// second Start in the same test reuses it and loads what the first run saved.
	/// </summary>
	string save = Path.Combine( Path.GetTempPath(), "shotderby-" + Guid.NewGuid() );

	GameLogic_Shotderby Game => GameLogic_Shotderby.instance;
	Account_GameData Data => Account_Manager.instance.gameData;

	/// <summary>
	/// Runs each command through the host in order, then returns the whole buffer with carriage
	/// returns removed so the "\n" in expected text matches on any platform. An empty string is
	/// passed to Host.Run as it is.
	/// </summary>
	string Play( params string[] lines )
	{
		foreach( string line in lines ) Host.Run( line );
		return screen.ToString().Replace( "\r", "" );
	}

	void Start( bool tutorialComplete, string button = "ButtonDelegate_Single" )
	{
		// The save path must be set before Host.Start so that loading and saving use this test's
		// folder.
		Application.persistentDataPath = save;
		// A fixed seed makes random outcomes repeat on every run, including the position number
		// sent in a Move message.
		UnityEngine.Random.InitState( 7 );
		Console.SetOut( screen );
		Host.Start();
		// The |= can only set the flag, so Start(false) keeps a tutorialComplete that was already
		// saved as true.
		Data.tutorialComplete |= tutorialComplete;
		Play( "click Lobby " + button, "wait 1" );
	}

	/// <summary>
	/// A swipe from spot 0, where every rim result is reachable.
	/// </summary>
	string Shoot( string swipe )
	{
		// Setting both the index and the transform keeps them in agreement, so the result depends
		// only on the swipe.
		Game.playerMe.curPosIndex = 0;
		Game.playerMe.transform.position = Game.shootPosArray[ 0 ];
		// Clearing first means the returned text covers only this shot.
		screen.GetStringBuilder().Clear();
		return Play( "swipe " + swipe, "wait 3" );
	}

	[Fact]
	public void Tutorial_IsDoneOnce_ThenTheGameStartsWithACameraThatTiltsBack()
	{
		Start( false );
		Assert.Contains( "Tutorial: Swipe up to shoot", Play( "swipe 0 100", "wait 3" ) );
		Assert.Contains( "GoalType: Miss\nTutorial: Missed: swipe straight up", Play( "swipe 0 300", "wait 5" ) );
		Assert.Contains( "GoalType: Clean\nTutorial: Now a bank shot: swipe longer", Play( "swipe 0 300", "wait 4" ) );
		Assert.Contains( "GoalType: Clean\nTutorial: Try again", Play( "swipe 0 600", "wait 3" ) );
		Assert.EndsWith( "GoalType: Bank\nTutorial: Tutorial complete! Tap to play\n", Play() );
		Assert.Contains( "Time: 90", Play( "click GameLogic ButtonDelegate_TutorialPopUp", "wait 0.5" ) );
		Assert.Equal( 0, Game.playerMe.curPosIndex );

		Transform camera = InPlayManager.Instance.gameViewCamera.transform;
		Play( "swipe 0 300", "wait 0.3" );
		// Just after the shot, the camera is tilted further than it is once it settles.
		Assert.True( camera.localEulerAngles.x < -15f );
		Play( "wait 0.8" );
		Assert.Equal( -9.384094f, camera.localEulerAngles.x, 3 );

		screen.GetStringBuilder().Clear();
		// Same save folder, so the finished tutorial is loaded and not shown again.
		Start( false );
		Assert.DoesNotContain( "Tutorial", Play() );
		Assert.Contains( "Time: 90", Play() );
	}

	[Fact]
	public void SingleGame_ScoresEveryFifthBallDouble_AndSavesTheResult()
	{
		Start( true );
		Assert.Contains( "GoalType: Clean\nScore: 1150\nFever: 23%", Play( "swipe 0 300", "wait 4" ) );
		Assert.Contains( "GoalType: Bank", Play( "swipe 0 600", "wait 4" ) );
		// This swipe pair is balls three and four, so the next shot is the fifth, which scores
		// double.
		Assert.Contains( "GoalType: Miss", Play( "swipe 0 100", "wait 4", "swipe 0 300", "wait 4" ) );
		Assert.Contains( "GoalType: Clean x2", Play( "swipe 0 300", "wait 4" ) );
		// Waits out the 90-second clock and returns the full history, including the result line.
		string result = Play( "wait 90" );

		int best = Data.shotderbySingleBestScore;
		// Coins are 40% of the best score, truncated to an int.
		Assert.Contains( "leaderboard LEADERBOARD_ID_SINGLE: " + best + "\nResult: Score " + best + ", coins +" + (int)( best * 0.4f ) + ", new record!", result );
		Start( true );
		// The reward is read back after a restart, which shows it was saved.
		Assert.Equal( (int)( best * 0.4f ), Data.coin );
	}

	[Theory]
	[InlineData( "0 300", "Clean" )]
	[InlineData( "0 600", "Bank" )]
	[InlineData( "58 300", "Normal" )]
	[InlineData( "70 300", "Oops" )]
	[InlineData( "0 100", "Miss" )]
	public void Shot_IsJudgedByWhatTheBallTouched( string swipe, string goalType )
	{
		Start( true );
		Assert.Contains( "GoalType: " + goalType + "\n", Shoot( swipe ) );
	}

	[Fact]
	public void Combo_RaisesTheScore_AndTheMissItemAbsorbsOneMiss()
	{
		Start( true );
		Game.useItemMiss = true;
		Shoot( "0 300" );
		Shoot( "0 300" );
		Assert.Contains( "Score: 3565\nCombo: 2 combo\n", Shoot( "0 300" ) );
		Assert.Contains( "Combo: Miss item: combo kept", Shoot( "0 100" ) );
		// The item covers one miss only, so a second miss sets the combo to -1.
		Shoot( "0 100" );
		Assert.Equal( -1, Game.comboCount );
	}

	[Fact]
	public void Scores_FollowTheAreaComboFeverAndItemRules()
	{
		Start( true );
		Assert.Equal( 1235, Game.Calcu_GoalScore( ShotderbyGoalType.GoalType_Clean, 2, false, 2 ) );
		Assert.Equal( 600, Game.Calcu_GoalScore( ShotderbyGoalType.GoalType_Normal, 3, false, 0 ) );
		Assert.Equal( 3600, Game.Calcu_GoalScore( ShotderbyGoalType.GoalType_Bank, 0, true, 5 ) );
		// A miss scores nothing, whatever the other arguments are.
		Assert.Equal( 0, Game.Calcu_GoalScore( ShotderbyGoalType.GoalType_Miss, 0, false, 0 ) );

		Game.useItemPoint = true;
		Game.GoalSuccess( Game.playerMe, ShotderbyGoalType.GoalType_Clean, false, true );
		Assert.Contains( "Score: 2760", screen.ToString() );
	}

	[Fact]
	public void Fever_StartsAt5000_RunsTenSeconds_ThenGivesTheMusicBack()
	{
		Start( true );
		// Four clean goals, called directly, are enough to trigger fever.
		for( int i = 0; i < 4; i++ ) Game.GoalSuccess( Game.playerMe, ShotderbyGoalType.GoalType_Clean, false, false );
		Assert.True( Game.isFeverMode );
		Assert.Equal( 0f, Sound_Manager.GetVolume() );
		Assert.Contains( "Fever: FEVER!\nTime: 10", screen.ToString() );

		Shoot( "0 300" );
		Assert.Equal( 0, Game.playerMe.curPosIndex );
		Assert.Equal( 3, Game.comboCount );
		// The earlier Shoot already waited 3 seconds, and 3 + 7.1 passes the 10-second fever time.
		Play( "wait 7.1" );
		Assert.False( Game.isFeverMode );
		Assert.Equal( 1f, Sound_Manager.GetVolume() );
		Assert.Contains( "Time: 0\nFever: 0%\n", Play() );
	}

	[Fact]
	public void Match_SendsOwnShots_PlaysTheOpponentsAndEndsWithAWin()
	{
		Start( true, "ButtonDelegate_Multi" );
		// Lines that start with "net>" are messages the game sends. A "net ..." command delivers
		// an opponent message.
		Assert.EndsWith( "Sync: Waiting for the opponent\nnet> Ready\n", Play() );
		Play( "net Ready", "wait 0.2" );
		// The opponent stays hidden until its first message after Ready.
		Assert.False( Game.playerEnemy.ren.enabled );
		Assert.Contains( "net> Shoot 0 0 7.112 -5.231 0 0 -1\n", Shoot( "0 300" ) );
		Assert.Matches( "net> Move [0-9]+\n", Play( "wait 1" ) );
		// The same shot is played back as the opponent's, followed by its move, then one more own
		// shot before time runs out.
		Play( "net Shoot 0 0 7.112 -5.231 0 0 -1", "net Move 4", "wait 4", "swipe 0 300", "wait 95" );
		Assert.Contains( "leaderboard LEADERBOARD_ID_MULTI: 10\nResult: Win! ", screen.ToString() );
		Assert.Contains( "achievement ACHIEVEMENT_ID_13 +1", screen.ToString() );
		Assert.Equal( 10, Data.shotderbyMultiWinPoint );
	}

	[Theory]
	[InlineData( "", "Draw! Score 0, coins +0, win points 5 (+5)" )]
	[InlineData( "net Shoot 0 0 7.112 -5.231 0 0 -1", "Loss! Score 0, coins +0, win points 0 (+0)\nachievement ACHIEVEMENT_ID_14 +1" )]
	public void Match_WithoutAWin_IsADrawOrALoss( string opponent, string result )
	{
		Start( true, "ButtonDelegate_Multi" );
		Assert.Contains( "Result: " + result, Play( "net Ready", opponent, "wait 95" ) );
	}

	[Theory]
	[InlineData( "ButtonDelegate_Single", "Result_Restart", "Time: 90" )]
	[InlineData( "ButtonDelegate_Multi", "Result_MultiRestart", "net> Ready" )]
	[InlineData( "ButtonDelegate_Single", "Result_Lobby", "ad: banner\nad: interstitial\nLobby: Welcome to the shot derby" )]
	[InlineData( "ButtonDelegate_Single", "Result_Mode", "Lobby: Shot derby: single game or match?" )]
	public void ResultButtons_StartWhatTheySay( string start, string button, string shown )
	{
		Start( true, start );
		// A match needs the opponent's Ready before its clock runs. A single game gets an empty
		// command.
		Play( start == "ButtonDelegate_Multi" ? "net Ready" : "", "wait 95" );
		screen.GetStringBuilder().Clear();
		Assert.Contains( shown, Play( "click GameLogic " + button, "wait 1" ) );
	}
}
