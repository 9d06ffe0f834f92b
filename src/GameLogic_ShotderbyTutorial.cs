/*
 * Runs the shot derby tutorial on top of GameLogic_Shotderby: while instance is set, balls report
 * goals and misses here instead of to scoring. The player starts on spot 10, and the first goal
 * sends them to spot 16 as step 1. At step 1, a bank shot completes and saves the tutorial as step
 * 2, and any other result returns the player to dribbling with a hint. At step 2 the popup button
 * switches to single mode on spot 0 and destroys this component.
 */
using UnityEngine;
using System.Collections;

public class GameLogic_ShotderbyTutorial : MonoBehaviour
{
	public static GameLogic_ShotderbyTutorial instance;
	int tutorialStep;
	Player_ShotDerby playerMe;

	private void Awake()
	{
		instance = this;
	}

	private void OnDisable()
	{
		// Destroying the component at step 2 disables it, which clears instance so later balls
		// score normally.
		instance = null;
	}

	public void Init_Tutorial()
	{
		playerMe = GameLogic_Shotderby.instance.playerMe;
		Vector3 pos = GameLogic_Shotderby.instance.shootPosArray[ 10 ];
		playerMe.transform.position = pos;

		tutorialStep = 0;
		UI_ShotDerbyIngame.instance.Init_TutorialMode();
		UI_ShotDerbyIngame.instance.Init_TutorialPopUp( tutorialStep );
	}

	public void GoalSuccess( ShotderbyGoalType goalType  )
	{
		Sound_Manager.PlaySound_Effect( SoundClipType.SoundClipType_ShottingOk );
		Sound_Manager.PlaySound_Effect( SoundClipType.SoundClipType_Cheer1 );
		UI_ShotDerbyIngame.instance.GoalSuccess_Single( goalType, 0, false  );

		StartCoroutine( Co_GoalSuccess( goalType  ) );
	}

	IEnumerator Co_GoalSuccess( ShotderbyGoalType goalType  )
	{
		yield return new WaitForSeconds( 1f );	

		// Step 0 accepts any goal type.
		if( tutorialStep == 0 )
		{
			UI_ShotDerbyIngame.instance.tween_Hand.to = new Vector3( 350f, 100f, 0f );
			tutorialStep = 1;
			playerMe.movePosIndex = 16;
			playerMe.ChangeState( PlayerState_ShotDerby.ShotDerby_Move, false );
			UI_ShotDerbyIngame.instance.Init_TutorialPopUp( 2 );
		}
		else if( goalType == ShotderbyGoalType.GoalType_Bank )
		{
			tutorialStep = 2;
			UI_ShotDerbyIngame.instance.Init_TutorialPopUp( 4 );

			Account_Manager.instance.gameData.tutorialComplete = true;
			Account_Manager.instance.SaveGameData(null);
		}
		else
		{
			UI_ShotDerbyIngame.instance.Init_TutorialPopUp( 3 );
			playerMe.ChangeState( PlayerState_ShotDerby.ShotDerby_Dribble, false );
		}
		
	}

	public void GoalFail()
	{
		StartCoroutine( Co_GoalFail() );
	}
	
	IEnumerator Co_GoalFail()
	{
		yield return new WaitForSeconds( 1f );		
		playerMe.ChangeState( PlayerState_ShotDerby.ShotDerby_Dribble, false );
		// From step 2 on, a miss only returns to dribbling, with no popup.
		if( tutorialStep == 0 )
		{
			UI_ShotDerbyIngame.instance.Init_TutorialPopUp( 1 );
		}
		else if( tutorialStep == 1 )
		{
			UI_ShotDerbyIngame.instance.Init_TutorialPopUp( 3 );
		}
	}

	public void ButtonDelegate_TutorialPopUp()
	{
		if( tutorialStep == 2 )
		{
			UI_ShotDerbyIngame.instance.Init_SingleMode();
			UI_ShotDerbyIngame.instance.Set_FeverGage( 0f );
			UI_ShotDerbyIngame.instance.root_Tutorial.SetActive( false );

			playerMe.curPosIndex = playerMe.movePosIndex = 0;
			playerMe.transform.position = GameLogic_Shotderby.instance.shootPosArray[ 0 ];
			GameLogic_Shotderby.instance.Set_Camera( playerMe.transform );

			Destroy( this );
			playerMe.ChangeState( PlayerState_ShotDerby.ShotDerby_Dribble, false );
		}
	}

}
