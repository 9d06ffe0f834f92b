using UnityEngine;
using System.Collections;

/// <summary>
/// The lobby of "2. Game": its buttons start a single game or a match, and on each load it reads the
/// flags that the result buttons set.
/// </summary>
public class Lobby_Shotderby : MonoBehaviour
{
	public UILabel label_Lobby;

	private void Start()
	{
		if( GameLogic_Shotderby.isRestart == true )
		{
			ButtonDelegate_Single();
		}
		else if( GameLogic_Shotderby.isMultiRestart == true )
		{
			ButtonDelegate_Multi();
		}
		else
		{
			label_Lobby.text = GameLogic_Shotderby.isShotderbyUI == true ? "Shot derby: single game or match?" : "Welcome to the shot derby";
		}

		GameLogic_Shotderby.isRestart = GameLogic_Shotderby.isMultiRestart = GameLogic_Shotderby.isShotderbyUI = false;
	}

	public void ButtonDelegate_Single()
	{
		StartCoroutine( Co_StartGame( false ) );
	}

	public void ButtonDelegate_Multi()
	{
		StartCoroutine( Co_StartGame( true ) );
	}

	/// <summary>
	/// The court is loaded at the end of the frame, so the game is set up a frame later.
	/// </summary>
	IEnumerator Co_StartGame( bool isMulti )
	{
		GameLogic_Shotderby.SceneLoad_Shotderby( isMulti );
		yield return null;
		gameObject.SetActive( false );

		if( isMulti == true )
		{
			new NetworkHandler_Shotderby();
		}
		else
		{
			GameLogic_Shotderby.instance.Init_SingleMode();

			if( Account_Manager.instance.gameData.tutorialComplete == false )
			{
				GameLogic_Shotderby.instance.gameObject.AddComponent< GameLogic_ShotderbyTutorial >().Init_Tutorial();
			}
			else
			{
				UI_ShotDerbyIngame.instance.Init_SingleMode();
			}
		}
	}
}
