/*
 * Drives the shot derby screen through labels and root objects for the game HUD, the tutorial, the
 * match sync wait and the result. Awake publishes the component as instance, through which the
 * lobby and game logic push scores, combo, timer and fever values and open each root. A private
 * fever flag, set by Start_FeverMode and cleared by End_FeverMode, decides which of two timers
 * reaches the timer label.
 */
using UnityEngine;

/// <summary>
/// The shot derby screen: the game HUD, the goal text, the tutorial popup, the match sync wait and
/// the result popup.
/// </summary>
public class UI_ShotDerbyIngame : MonoBehaviour
{
	public static UI_ShotDerbyIngame instance;

	public GameObject root_Game;
	public GameObject root_Tutorial;
	public GameObject root_Sync;
	public GameObject root_Result;

	public UILabel label_Score;
	public UILabel label_Combo;
	public UILabel label_GoalType;
	public UILabel label_Timer;
	public UILabel label_Fever;
	public UILabel label_Tutorial;
	public UILabel label_Result;
	public TweenPosition tween_Hand;

	bool isFeverMode;

	static string[] tutorialTexts = new string[] { "Swipe up to shoot", "Missed: swipe straight up", "Now a bank shot: swipe longer", "Try again: a long swipe banks off the board", "Tutorial complete! Tap to play" };
	static string[] resultTexts = new string[] { "Win", "Loss", "Draw" };

	private void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Cleared first so that the same result shows again.
	/// </summary>
	public void Set_GoalTypeText( ShotderbyGoalType goalType, bool isSpecial )
	{
		label_GoalType.text = "";
		label_GoalType.text = goalType.ToString().Replace( "GoalType_", "" ) + ( isSpecial ? " x2" : "" );
	}

	public void GoalSuccess_Single( ShotderbyGoalType goalType, int score, bool isSpecial )
	{
		Set_GoalTypeText( goalType, isSpecial );
		label_Score.text = score.ToString();
	}

	public void Set_Combo( int comboCount )
	{
		// A count of zero or below clears the combo text, and 3 shows "3 combo".
		label_Combo.text = comboCount >= 1 ? comboCount + " combo" : "";
	}

	public void Set_UseMissItem()
	{
		label_Combo.text = "Miss item: combo kept";
	}

	/// <summary>
	/// In fever mode the fever countdown (out of 10 s) is shown in place of the main timer.
	/// </summary>
	public void Set_Timer( float time, float maxTime )
	{
		// A call counts as the fever timer when maxTime is exactly 10, and it reaches the label
		// only when that matches the fever flag. The time is rounded up and held at zero, so 4.2
		// shows 5 and -0.3 shows 0.
		if( isFeverMode == ( maxTime == 10f ) )
		{
			label_Timer.text = System.Math.Max( 0, (int)System.Math.Ceiling( time ) ).ToString();
		}
	}

	public void Set_FeverGage( float gage )
	{
		// The fraction is cut, not rounded: 0.456 shows 45%, and 1 shows 100%.
		label_Fever.text = (int)( gage * 100f ) + "%";
	}

	public void Start_FeverMode()
	{
		isFeverMode = true;
		label_Fever.text = "FEVER!";
	}

	public void End_FeverMode()
	{
		isFeverMode = false;
		label_Fever.text = "0%";
	}

	public void Init_SingleMode()
	{
		root_Game.SetActive( true );
		GameLogic_Shotderby.instance.Start_SingleMode();
	}

	public void StartGame()
	{
		root_Game.SetActive( true );
	}

	public void Init_TutorialMode()
	{
		root_Tutorial.SetActive( true );
	}

	public void Init_TutorialPopUp( int step )
	{
		// step indexes tutorialTexts, so only 0 to 4 are valid, and 4 is the completion text.
		label_Tutorial.text = tutorialTexts[ step ];
	}

	public void Init_SingleResult( int score, int coin, bool isNewRecord )
	{
		label_Result.text = "Score " + score + ", coins +" + coin + ( isNewRecord ? ", new record!" : "" );
		root_Result.SetActive( true );
	}

	public void Init_MultiResult( int score, int coin, int winPoint, int plusPoint, int winnerResult )
	{
		// winnerResult indexes resultTexts, so 0 is a win, 1 a loss and 2 a draw.
		label_Result.text = resultTexts[ winnerResult ] + "! Score " + score + ", coins +" + coin + ", win points " + winPoint + " (+" + plusPoint + ")";
		root_Result.SetActive( true );
	}
}
