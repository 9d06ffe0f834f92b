/*
 * Runs one shot derby match on the current court. It builds the shooting spots around the hoop,
 * spawns the players and attaches the camera; after Start_SingleMode or SyncStart, a frame timer
 * ends the match in the single or multi result. Balls report goals through GoalSuccess, which
 * scores local goals with Calcu_GoalScore plus item and special bonuses and keeps the opponent's
 * total apart. comboCount and curFeverScore grow with each non-fever goal, and 5000 fever points
 * start ten seconds of fever mode, which the timer counts down. Awake must run before
 * Init_SingleMode or Init_MultiMode, since both place players on shootPosArray.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameLogic_Shotderby : MonoBehaviour
{

	/// <summary>
	/// Match length in seconds for both modes' timer; Start_SingleMode raises it to 100 when the
	/// time item is on.
	/// </summary>
	public float singleMaxTime = 90f;

	public static GameLogic_Shotderby instance = null;

	/// <summary>
	/// Static, so they survive the reload of "2. Game" done by the Result_ methods that set them.
	/// </summary>
	public static bool isRestart = false;
	public static bool isShotderbyUI = false;
	public static bool isMultiRestart = false;

	public GoalHoop goal;
	public Transform pos_BackBoard;

	Player_ShotDerby playerHost;
	Player_ShotDerby playerGuest;
	public Player_ShotDerby playerMe;
	public Player_ShotDerby playerEnemy;

	public Vector3 groundGoalPos;
	public Vector3[] shootPosArray;
	
	public bool useItemPoint;
	public bool useItemTime;
	public bool useItemMiss;
	public bool useItemClean;

	/// <summary>
	/// While true, the timer counts feverTime down from 10 instead of ending the match, and goals
	/// skip the combo and fever gauge updates.
	/// </summary>
	public bool isFeverMode;
	float feverTime;
	int curFeverScore;
	int curScore;
	int enemyScore;
	/// <summary>
	/// -1 means no streak. A goal is scored with the value before its increment, so after a miss
	/// the first two goals get no combo bonus and the third is scored with comboCount 1, a factor
	/// of 1.1.
	/// </summary>
	public int comboCount = -1;

//scene
	public static string[] sceneArray = new string[] { "2. Game_Village", "2. Game_Championship", "Court_City_Night", "Court_village_Night", "Court_Beach",  "2. Game_Downtown", }; 

	private void Awake()
	{
		instance = this;
		goal = InPlayManager.Instance.southGoal;
		pos_BackBoard = InPlayManager.Instance.pos_BackBoard;

		groundGoalPos = goal.transform.position;
		groundGoalPos.y = 0f;
		InPlayManager.Instance.north.Set_ShotDerby();
		InPlayManager.Instance.south.Set_ShotDerby();
		Init_ShootPosArray();

		float randomResult = Random.value;

		if( randomResult <= 0.33f )
		{
			Sound_Manager.PlaySound_InGameBGM();
		}
		else if( randomResult <= 0.66f )
		{
			Sound_Manager.PlaySound_InGameBGM2();
		}
		else
		{
			Sound_Manager.PlaySound_InGameBGM3();
		}
	}


	/// <summary>
	/// Spots lie on the floor in rings around the goal: 0-4 at about 6.8, 5-9 at 5.3 and 10-14 at
	/// 3.0, each ordered forward, forward-right, right, forward-left, left; 15-16 sit at 1.25 on
	/// the two diagonals. Straight side spots are 0.15 closer than the rest of their ring.
	/// forwardRight is (1,0,1) normalized, about (0.707, 0, 0.707), and forwardLeft mirrors its x.
	/// </summary>
	void Init_ShootPosArray()
	{
		Vector3 forwardRight = new Vector3( 1f, 0f, 1f ).normalized;
		Vector3 forwardLeft = forwardRight;
		forwardLeft.x *= -1f;


		Vector3 center = goal.transform.position;
		center.y = 0f;

        shootPosArray = new Vector3[ 17 ];
		shootPosArray[ 0 ] = center + ( Vector3.forward * 6.8f );
		shootPosArray[ 1 ] = center + ( forwardRight * 6.8f );
		shootPosArray[ 2 ] = center + ( Vector3.right * 6.65f );
		shootPosArray[ 3 ] = center + ( forwardLeft * 6.8f );
		shootPosArray[ 4 ] = center + ( Vector3.left * 6.65f );

		shootPosArray[ 5 ] = center + ( Vector3.forward * 5.30f );
		shootPosArray[ 6 ] = center + ( forwardRight * 5.30f );
		shootPosArray[ 7 ] = center + ( Vector3.right * 5.15f );
		shootPosArray[ 8 ] = center + ( forwardLeft * 5.30f );
		shootPosArray[ 9 ] = center + ( Vector3.left * 5.15f );

		shootPosArray[ 10 ] = center + ( Vector3.forward * 3.00f );
		shootPosArray[ 11 ] = center + ( forwardRight * 3.00f );
		shootPosArray[ 12 ] = center + ( Vector3.right * 2.85f );
		shootPosArray[ 13 ] = center + ( forwardLeft * 3.00f );
		shootPosArray[ 14 ] = center + ( Vector3.left * 2.85f );

		shootPosArray[ 15 ] = center + ( forwardRight * 1.25f );
		shootPosArray[ 16 ] = center + ( forwardLeft * 1.25f );
	}

	/// <summary>
	/// Draws until the result differs from curPosIndex, so the player always changes spot.
	/// Random.Range with ints excludes the upper bound, giving 0 to 16.
	/// </summary>
	public int Get_RandomShootPositionIndex( int curPosIndex )
	{
		int result = 0;
		
		while( true )
		{
			result = Random.Range( 0, shootPosArray.Length );
			
			if( result != curPosIndex )
			{
				break;
			}
		}

		return result;
	}

	private void OnDisable()
	{
		Sound_Manager.Stop_BGM2();
	}

	private void OnDestroy()
	{
		instance = null;
	}

	public void Init_SingleMode()
	{
		if( Random.Range( 0f, 1f ) <= 0.50f )
		{
			playerHost = LoadModel( "ShotDerby/D_team_center_lod_set");
		}
		else
		{
			playerHost = LoadModel( "ShotDerby/D_team_forward_lod_set");
		}
		
		playerHost.curPosIndex = playerHost.movePosIndex = 0;
		playerHost.transform.position = shootPosArray[ 0 ];
		Set_Camera( playerHost.transform );
		playerHost.isMe = true;
		playerMe = playerHost;

		Account_Manager.instance.IncrementDailyMission( MissionType.Shotderby_SinglePlay );

	}

	/// <summary>
	/// Both players start on spot 0; the host plays playerHost, the guest playerGuest.
	/// </summary>
	public void Init_MultiMode( bool isHost )
	{
		playerHost = LoadModel( "ShotDerby/D_team_center_lod_set" );
		playerGuest = LoadModel( "ShotDerby/D_team_forward_lod_set" );
		playerHost.transform.position = playerGuest.transform.position = shootPosArray[ 0 ];

		// A non-null playerEnemy is what later routes GoalSuccess and the end of the timer into
		// the multi paths.
		playerMe = isHost ? playerHost : playerGuest;
		playerEnemy = isHost ? playerGuest : playerHost;
		playerMe.isMe = true;
		Set_Camera( playerMe.transform );

		UI_ShotDerbyIngame.instance.root_Sync.SetActive( true );
	}

	Player_ShotDerby LoadModel( string modelStr )
	{
		// The prefab is spawned facing yaw -180 and parked at (-2, 0, -3) until the caller places
		// it.
		GameObject model = Resources.Load( modelStr ) as GameObject;
		Player_ShotDerby player = ( Instantiate( model ) as GameObject ).GetComponent< Player_ShotDerby >();
		player.transform.localEulerAngles = new Vector3( 0f, -180f, 0f );
		player.transform.position = new Vector3( -2f, 0f, -3f );

		// When the court carries a CourtInfo texture, each renderer gets it as _ShadowTex;
		// Renderer.material hands back a per-renderer copy, so the prefab's shared materials keep
		// their own texture.
		CourtInfo courtInfo = gameObject.GetComponent<CourtInfo>();
		if(courtInfo!=null && courtInfo.tex_Court!=null)
		{
			Renderer[] rens = player.GetComponentsInChildren<Renderer>();
			for(int i=0; i<rens.Length;i++)
			{
				rens[i].material.SetTexture("_ShadowTex", courtInfo.tex_Court);
			}
		}

		return player;
	}

	public void Set_Camera( Transform parent )
	{
		// The camera transform is parented to the player at about 1.05 up and 5.63 back, with
		// pitch -9.384, the angle CameraRotate tweens from.
		InPlayManager.Instance.gameViewCamera.enabled = false;
		
		Transform cameraTrans = InPlayManager.Instance.gameViewCamera.transform;
		cameraTrans.parent = parent;
		
		cameraTrans.localRotation = Quaternion.identity;
		cameraTrans.localScale = Vector3.one;
		cameraTrans.localPosition = new Vector3( 0f, 1.050402f, -5.632968f );
		cameraTrans.localEulerAngles = new Vector3( -9.384094f, 0f, 0f );

		camTween = cameraTrans.gameObject.GetComponent< TweenRotation >();
		// Set, not added: the tutorial calls this a second time on the same tween.
		camTween.SetOnFinished( CamTweenFinish );
	}

	bool isReverse;
	TweenRotation camTween;
	float savedBgmVolume;

	/// <summary>
	/// Tilts the camera pitch from -9.384 to -20 after 0.1 s, keeping its other angles.
	/// CamTweenFinish then plays the tween back after 0.25 s and switches it off. ResetToBeginning
	/// restarts the forward leg if a tilt is already running.
	/// </summary>
	public void CameraRotate()
	{
		if( camTween.enabled == false )
		{
			camTween.enabled = true;
		}

		camTween.from = camTween.transform.localEulerAngles;
		camTween.to = camTween.transform.localEulerAngles;
		camTween.from.x = -9.384094f;
		camTween.to.x = -20f;
		camTween.delay = 0.1f;

		isReverse = false;
		camTween.PlayForward();
		camTween.ResetToBeginning();
	}

	void CamTweenFinish()
	{
		if( isReverse == false )
		{
			isReverse = true;
			camTween.delay = 0.25f;
			camTween.PlayReverse();
		}
		else
		{
			camTween.enabled = false;
		}
	}

	public void StopCamTween()
	{
		camTween.enabled = false;
		isReverse = false;
	}

	public void Stop_Combo()
	{
		// With the miss item and a streak of at least 1, the item is spent and the streak survives
		// this miss. Otherwise the streak drops to -1, with a failure sound only when a streak of
		// 1 or more is lost.
		if( comboCount >= 1 && useItemMiss == true )
		{
			UI_ShotDerbyIngame.instance.Set_UseMissItem();
			useItemMiss = false;
		}
		else
		{
			if( comboCount >= 1 ) Sound_Manager.PlaySound_Effect( SoundClipType.SoundClipType_ComboFail );
			comboCount = -1;
			UI_ShotDerbyIngame.instance.Set_Combo( comboCount );
		}
	}

	public void Start_SingleMode()
	{
		Sound_Manager.PlaySound_Effect( SoundClipType.SoundClipType_Start );

		if( useItemTime == true )
		{
			singleMaxTime = 100f;
		}

		StartCoroutine( Co_ShotderbyTimer() );
	}
	
	public float remainTime;
	/// <summary>
	/// Counts remainTime down every frame. During fever, the fever countdown is drawn after it, so
	/// the display shows fever seconds and the match cannot end. Outside fever, the match also
	/// keeps going while the local shot is in flight or a swipe has started, so remainTime can fall
	/// below zero before the loop breaks. The alarm starts once, at five seconds left.
	/// </summary>
	IEnumerator Co_ShotderbyTimer()
	{
		remainTime = singleMaxTime;
		bool isAlarm = false;

		UI_ShotDerbyIngame.instance.Set_Timer( remainTime, singleMaxTime );

		while (true)
		{
			yield return null;

			remainTime -= Time.deltaTime;

			UI_ShotDerbyIngame.instance.Set_Timer( remainTime, singleMaxTime );

			if( isAlarm == false && remainTime <= 5f )
			{
				isAlarm = true;
				StartCoroutine( Co_Alarm() );
			}


			if( isFeverMode == true )
			{
				feverTime -= Time.deltaTime;

				UI_ShotDerbyIngame.instance.Set_Timer( feverTime, 10f );

				if( feverTime <= 0f )
				{
					feverTime = 0f;
					isFeverMode = false;
					UI_ShotDerbyIngame.instance.End_FeverMode();
					Sound_Manager.SetVolume_BGM( savedBgmVolume );
					Sound_Manager.Stop_BGM2();
				}
			}
			else
			{
				if( playerMe.currentState.stateType == PlayerState_ShotDerby.ShotDerby_Shoot && playerMe.ball != null )
				{
					continue;
				}
				else if( playerMe.isSwipeStart == true )
				{
					continue;
				}
				else if( remainTime <= 0f )
				{
					break;
				}
			}

		}

		if( playerEnemy != null )
		{
			Finish_MultiMode();
		}
		else
		{
			Finish_SingleMode();
		}
	}

	IEnumerator Co_Alarm()
	{
		int i = 0;

		while( i < 5 )
		{
			yield return new WaitForSeconds( 1f );
			Sound_Manager.PlaySound_Effect( SoundClipType.SoundClipType_AlarmCount );
			i++;
		}
	}

	void Finish_SingleMode()
	{
		Sound_Manager.PlaySound_Effect( SoundClipType.SoundClipType_EndWin );
		Sound_Manager.PlaySound_InGameBGMWin();
	 	playerMe.ChangeToResult();

		// Coins are 40% of the score, truncated: 2500 points give 1000.
		int coinReward = (int)( curScore * 0.4f );
		bool isNewRecord = false;

		// The stored best changes only on a strictly higher score, but the score is reported
		// either way.
		if( Account_Manager.instance.gameData.shotderbySingleBestScore < curScore )
		{
			isNewRecord = true;
			Account_Manager.instance.gameData.shotderbySingleBestScore = curScore;
		}

		Account_Manager.instance.ReportScore_Shotderby( curScore, "LEADERBOARD_ID_SINGLE" );

		Account_Manager.instance.IncrementCoin( coinReward );
		UI_ShotDerbyIngame.instance.Init_SingleResult( curScore, coinReward, isNewRecord );
	}

	void Finish_MultiMode()
	{
		if( isFeverMode == true )
		{
			UI_ShotDerbyIngame.instance.Set_Timer( 0f, 10f );

			feverTime = 0f;
			isFeverMode = false;

			UI_ShotDerbyIngame.instance.End_FeverMode();
			Sound_Manager.SetVolume_BGM( savedBgmVolume );
			Sound_Manager.Stop_BGM2();
		}

		Sound_Manager.PlaySound_Effect( SoundClipType.SoundClipType_EndWin );
		Sound_Manager.PlaySound_InGameBGMWin();
		playerMe.ChangeToResult();
		playerEnemy.ChangeToResult();

		int coinReward = (int)( curScore * 0.4f );
		// 0 is a win worth 10 points, 1 a loss worth 0, and 2 a draw worth 5. The running point
		// total, not the match score, goes to the multi leaderboard.
		int winnerResult = 2;
		int plusPoint = 0;

		if( curScore > enemyScore )
		{
			winnerResult = 0;
			plusPoint = 10;
			Account_Manager.instance.IncrementDailyMission( MissionType.Shotderby_MultiWin );
		}
		else if( curScore < enemyScore )
		{
			winnerResult = 1;
			plusPoint = 0;
		}
		else
		{
			winnerResult = 2;
			plusPoint = 5;
		}

		Account_GameData accountData = Account_Manager.instance.gameData;

		accountData.shotderbyMultiWinPoint += plusPoint;


		Account_Manager.instance.ReportScore_Shotderby( accountData.shotderbyMultiWinPoint, "LEADERBOARD_ID_MULTI" );
		
		Account_Manager.instance.IncrementCoin( coinReward );
		UI_ShotDerbyIngame.instance.Init_MultiResult( curScore, coinReward, accountData.shotderbyMultiWinPoint, plusPoint, winnerResult );

		if( winnerResult == 0 )
		{
				Account_Manager.instance.IncrementAchievement("ACHIEVEMENT_ID_01", 1, null);
				Account_Manager.instance.IncrementAchievement("ACHIEVEMENT_ID_02", 1, null);
				Account_Manager.instance.IncrementAchievement("ACHIEVEMENT_ID_03", 1, null);
				Account_Manager.instance.IncrementAchievement("ACHIEVEMENT_ID_04", 1, null);
				Account_Manager.instance.IncrementAchievement("ACHIEVEMENT_ID_05", 1, null);
				Account_Manager.instance.IncrementAchievement("ACHIEVEMENT_ID_06", 1, null);
				Account_Manager.instance.IncrementAchievement("ACHIEVEMENT_ID_07", 1, null);
				Account_Manager.instance.IncrementAchievement("ACHIEVEMENT_ID_08", 1, null);
				Account_Manager.instance.IncrementAchievement("ACHIEVEMENT_ID_09", 1, null);
				Account_Manager.instance.IncrementAchievement("ACHIEVEMENT_ID_10", 1, null);
				Account_Manager.instance.IncrementAchievement("ACHIEVEMENT_ID_11", 1, null);
				Account_Manager.instance.IncrementAchievement("ACHIEVEMENT_ID_12", 1, null);
				Account_Manager.instance.IncrementAchievement("ACHIEVEMENT_ID_13", 1, null);
		}
		else if( winnerResult == 1 )
		{
				Account_Manager.instance.IncrementAchievement("ACHIEVEMENT_ID_14", 1, null);
				Account_Manager.instance.IncrementAchievement("ACHIEVEMENT_ID_15", 1, null);
				Account_Manager.instance.IncrementAchievement("ACHIEVEMENT_ID_16", 1, null);
				Account_Manager.instance.IncrementAchievement("ACHIEVEMENT_ID_17", 1, null);
				Account_Manager.instance.IncrementAchievement("ACHIEVEMENT_ID_18", 1, null);

		}
		
	}


	/// <summary>
	/// Invoked by name through SendMessage when the opponent's Ready arrives, so a rename would
	/// silently stop the match from starting.
	/// </summary>
	void SyncStart()
	{
		UI_ShotDerbyIngame.instance.root_Sync.SetActive( false );
		UI_ShotDerbyIngame.instance.StartGame();
		Sound_Manager.PlaySound_Effect( SoundClipType.SoundClipType_Start );

		StartCoroutine( Co_ShotderbyTimer() );
		StartCoroutine( Co_MultiCharacterAlpha() );
	}

	/// <summary>
	/// Every 0.1 s, decides whether to hide the opponent. The opponent is shown while either player
	/// moves and hidden when both share a spot. Otherwise it is hidden when dir, pointing from the
	/// opponent to the local player, is within about 26 degrees of the local facing: the opponent
	/// then stands roughly behind the local player, on the camera's side.
	/// </summary>
	IEnumerator Co_MultiCharacterAlpha()
	{
		bool isAlpha = false;

		while( true )
		{
			yield return new WaitForSeconds( 0.1f );

			if( playerMe.currentState.stateType == PlayerState_ShotDerby.ShotDerby_Move 
			   || playerEnemy.currentState.stateType == PlayerState_ShotDerby.ShotDerby_Move )
			{
				if( isAlpha == true )
				{
					playerEnemy.ren.enabled = true;
					isAlpha = false;
				}

				continue;
			}

			if( playerMe.curPosIndex ==  playerEnemy.curPosIndex )
			{
				if( isAlpha == false )
				{
					playerEnemy.ren.enabled = false;
					isAlpha = true;
				}
				
				continue;
			}

			Vector3 dir = ( playerMe.transform.position - playerEnemy.transform.position ).normalized;
			
			float dot = Vector3.Dot( playerMe.transform.forward, dir );

			if( dot >= 0.90f )
			{
				if( isAlpha == false )
				{
					playerEnemy.ren.enabled = false;
					isAlpha = true;
				}
			}
			else if( dot < 0.90f )
			{
				if( isAlpha == true )
				{
					playerEnemy.ren.enabled = true;
					isAlpha = false;
				}
			}
		}
	}


	/// <summary>
	/// Routing depends on playerEnemy, not on the player passed in, so in multi both players' goals
	/// go to GoalSuccess_Multi.
	/// </summary>
	public void GoalSuccess( Player_ShotDerby player, ShotderbyGoalType goalType , bool isFever, bool isSpecial)
	{
		if( playerEnemy != null )
		{
			GoalSuccess_Multi( player, goalType, isFever, isSpecial );
		}
		else
		{
			GoalSuccess_Single( goalType, isFever, isSpecial );
		}
	}

	/// <summary>
	/// The score is Calcu_GoalScore, times 1.2 with the point item and times 2 for a special ball,
	/// truncated when added: a normal goal worth 700 becomes 840 with the item and 1680 if it is
	/// also special.
	/// </summary>
	void GoalSuccess_Single( ShotderbyGoalType goalType, bool isFever, bool isSpecial )
	{
		if( goalType == ShotderbyGoalType.GoalType_Clean )
		{
			Account_Manager.instance.IncrementDailyMission( MissionType.Shotderby_SingleCleanshot );
		}
		else if( goalType == ShotderbyGoalType.GoalType_Bank )
		{
			Account_Manager.instance.IncrementDailyMission( MissionType.Shotderby_SingleBankshot );
		}

		if( isFever == true )
		{
			Sound_Manager.PlaySound_Effect( SoundClipType.SoundClipType_FeverShootingOk );
		}
		else
		{
			Sound_Manager.PlaySound_Effect( SoundClipType.SoundClipType_ShottingOk );
		}
	

		Sound_Manager.PlaySound_Effect( SoundClipType.SoundClipType_Cheer1 );

		float goalScore = Calcu_GoalScore( goalType, playerMe.ShootAreaIndex(), isFever, comboCount );

		if(useItemPoint)
		{
			goalScore *= 1.2f;
		}
		if(isSpecial)
		{
			goalScore *= 2f;
		}

		curScore += (int)goalScore;

		UI_ShotDerbyIngame.instance.GoalSuccess_Single( goalType, curScore , isSpecial);

		if( isFever == false )
		{
			comboCount++;
			UI_ShotDerbyIngame.instance.Set_Combo( comboCount );
			
			if( comboCount >= 1 ) Sound_Manager.PlaySound_Effect( SoundClipType.SoundClipType_ComboOk );
			
			curFeverScore += (int)goalScore;
			
			// At 5000 gauge points the gauge empties and fever runs for 10 seconds; the current
			// BGM volume is saved for the timer to restore.
			if( curFeverScore >= 5000 )
			{
				curFeverScore = 0;
				feverTime = 10f;
				isFeverMode = true;
				
				UI_ShotDerbyIngame.instance.Start_FeverMode();
				UI_ShotDerbyIngame.instance.Set_Timer( 10f, 10f );
				
				Sound_Manager.PlaySound_Effect( SoundClipType.SoundClipType_FeverStart );
					
				savedBgmVolume = Sound_Manager.GetVolume();
				Sound_Manager.SetVolume_BGM( 0f );
				Sound_Manager.PlaySound_InGameBGMFever();

				Account_Manager.instance.IncrementDailyMission( MissionType.Shotderby_SingleFeverTime );

				Account_Manager.instance.IncrementAchievement("ACHIEVEMENT_ID_19", 1, null);
				Account_Manager.instance.IncrementAchievement("ACHIEVEMENT_ID_20", 1, null);
				Account_Manager.instance.IncrementAchievement("ACHIEVEMENT_ID_21", 1, null);
				Account_Manager.instance.IncrementAchievement("ACHIEVEMENT_ID_22", 1, null);
				Account_Manager.instance.IncrementAchievement("ACHIEVEMENT_ID_23", 1, null);
				Account_Manager.instance.IncrementAchievement("ACHIEVEMENT_ID_24", 1, null);
				Account_Manager.instance.IncrementAchievement("ACHIEVEMENT_ID_25", 1, null);
			}
			else
			{
				UI_ShotDerbyIngame.instance.Set_FeverGage( curFeverScore / 5000f );
			}
		}
	}

	void GoalSuccess_Multi( Player_ShotDerby player, ShotderbyGoalType goalType, bool isFever , bool isSpecial)
	{
		// Opponent goals use the combo count sent with their shot and ignore the local point item.
		if( player.isMe == false )
		{
			int goalScore = Calcu_GoalScore( goalType, player.ShootAreaIndex(), isFever, player.enemyComboCount );
			if(isSpecial)
			{
				goalScore = goalScore*2;
			}
			enemyScore += goalScore;
		}
		else
		{
			GoalSuccess_Single( goalType, isFever, isSpecial );
		}
	}

	/// <summary>
	/// Each type has a base plus a bonus for every step areaIndex is below 4: normal 500 + 100
	/// (tripled in fever), clean 750 + 100 or 1750 + 350 in fever, bank 1000 + 100 or 2000 + 400 in
	/// fever. Any other type scores 0, and an areaIndex above 4 lowers the score.
	/// </summary>
	public int Calcu_GoalScore( ShotderbyGoalType goalType, int areaIndex, bool isFever, int comboCount )
	{
		int result = 0;

		if( goalType == ShotderbyGoalType.GoalType_Normal )
		{
			result = 500;
			result += ( 4 - areaIndex  ) * 100;

			if( isFever == true )
			{
				result *= 3;
			}
		}
		else if( goalType == ShotderbyGoalType.GoalType_Clean )
		{
			if( isFever == true )
			{
				result = 1750;
				result += ( 4 - areaIndex ) * 350;
			}
			else
			{
				result = 750;
				result += ( 4 - areaIndex  ) * 100;
			}
		}
		else if( goalType == ShotderbyGoalType.GoalType_Bank )
		{
			if( isFever == true )
			{
				result = 2000;
				result += ( 4 - areaIndex  ) * 400;
			}
			else
			{
				result = 1000;
				result += ( 4 - areaIndex ) * 100;
			}
		}

		// Outside fever, a streak of at least 1 scales the result by 0.9 + 0.2 × comboCount, so a
		// streak of 1 gives about 1.1 and a streak of 3 about 1.5, truncated to int.
		if( isFever == false && comboCount >= 1 )
		{
			float percent_Power = 0.2f;
			float percent = 0.9f + ( percent_Power * comboCount );

			result = (int)( result * percent );
		}

		return result;
	}

	public void Result_Restart()
	{
		isRestart = true;
		Application.LoadLevel( "2. Game" );
	}

	public void Result_MultiRestart()
	{
		isMultiRestart = true;
		Application.LoadLevel( "2. Game" );
	}

	public void Result_Lobby()
	{
		Application.LoadLevel( "2. Game" );
		
		AdManager.instance.View_banner_ad();
		AdManager.instance.View_inter_ad();
	}

	public void Result_Mode()
	{
		isShotderbyUI = true;
		Application.LoadLevel( "2. Game" );
	}

	/// <summary>
	/// Loads a random court scene additively and returns its index; multi always loads the first
	/// entry.
	/// </summary>
	public static int SceneLoad_Shotderby( bool isMulti )
	{
		int i = Random.Range( 0, sceneArray.Length );
		if( isMulti == true ) i = 0;

        Application.LoadLevelAdditive( sceneArray[ i ] );
		return i;
	}
}
