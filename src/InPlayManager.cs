using UnityEngine;

/// <summary>
/// The court of "2. Game": its hoop, the backboard point, the two sides and the game camera.
/// </summary>
public class InPlayManager : MonoBehaviour
{
	public static InPlayManager Instance;

	public GoalHoop southGoal;
	public Transform pos_BackBoard;
	public InPlayTeam north;
	public InPlayTeam south;
	public Camera gameViewCamera;

	private void Awake()
	{
		Instance = this;
	}
}

/// <summary>
/// One side of the court; the shot derby hides its match players.
/// </summary>
public class InPlayTeam : MonoBehaviour
{
	public GameObject[] players;

	public void Set_ShotDerby()
	{
		foreach( GameObject player in players )
		{
			player.SetActive( false );
		}
	}
}

public class CourtInfo : MonoBehaviour
{
	public Texture tex_Court;
}
