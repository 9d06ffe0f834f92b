using UnityEngine;
using System.Globalization;

/// <summary>
/// Joins the match room and carries the match over it. Messages: "Ready"; "Move SPOT";
/// "Shoot SPOT VX VY VZ FEVER SPECIAL COMBO", FEVER and SPECIAL 1 or 0.
/// </summary>
public class NetworkHandler_Shotderby : IMatchListener
{
	public NetworkHandler_Shotderby()
	{
		MatchService.CreateRoom( this );
	}

	public void OnRoomConnected( bool isHost )
	{
		GameLogic_Shotderby.instance.Init_MultiMode( isHost );
		MatchService.Send( "Ready" );
	}

	/// <summary>
	/// The opponent's Ready starts the match; its shots are thrown here by playerEnemy.
	/// </summary>
	public void OnMessageReceived( string text )
	{
		string[] words = text.Split( ' ' );
		GameLogic_Shotderby gameLogic = GameLogic_Shotderby.instance;
		if( gameLogic == null || gameLogic.playerEnemy == null ) return;
		Player_ShotDerby enemy = gameLogic.playerEnemy;

		if( words[ 0 ] == "Ready" )
		{
			gameLogic.SendMessage( "SyncStart", SendMessageOptions.DontRequireReceiver );
		}
		else if( words[ 0 ] == "Move" )
		{
			enemy.ChangeToMove( int.Parse( words[ 1 ] ) );
		}
		else if( words[ 0 ] == "Shoot" )
		{
			enemy.curPosIndex = int.Parse( words[ 1 ] );
			enemy.transform.position = gameLogic.shootPosArray[ enemy.curPosIndex ];
			enemy.enemyComboCount = int.Parse( words[ 7 ] );
			enemy.ChangeState( PlayerState_ShotDerby.ShotDerby_Dribble, true );
			enemy.Shoot( new Vector3( Parse( words[ 2 ] ), Parse( words[ 3 ] ), Parse( words[ 4 ] ) ), words[ 5 ] == "1", words[ 6 ] == "1" );
		}
	}

	static float Parse( string word )
	{
		return float.Parse( word, CultureInfo.InvariantCulture );
	}

	public static void Send_Move( int posIndex )
	{
		MatchService.Send( "Move " + posIndex );
	}

	public static void Send_Shoot( int posIndex, Vector3 velocity, bool isFeverMode, bool isSpecial, int comboCount )
	{
		MatchService.Send( string.Format( CultureInfo.InvariantCulture, "Shoot {0} {1:0.###} {2:0.###} {3:0.###} {4} {5} {6}", posIndex, velocity.x, velocity.y, velocity.z, isFeverMode ? 1 : 0, isSpecial ? 1 : 0, comboCount ) );
	}
}
