/*
 * Builds the game's content in code and registers each builder by name. Register maps "2. Game"
 * and each court in GameLogic_Shotderby.sceneArray to scene builders, and three prefab paths to
 * object builders, so it must run before the first scene load. Scene builders create root objects
 * directly, and prefab builders return the object that Instantiate hands back. Build_Game wires
 * the court, hoop, camera, managers, UI and lobby into their components' fields, and each court
 * scene adds the game logic object with its court texture.
 */
using UnityEngine;

/// <summary>
/// The scenes and prefabs, written as code: "2. Game" (the court, hoop, camera, UI, managers and
/// lobby), the six courts of GameLogic_Shotderby.sceneArray, the two player models and the ball.
/// The hoop's ring is eight posts; the goal trigger hangs under it; the backboard is wide
/// enough that a bank shot from the side spots reaches it.
/// </summary>
public static class ShotDerby_Content
{
	public static void Register()
	{
		Application.scenes[ "2. Game" ] = Build_Game;
		foreach( string court in GameLogic_Shotderby.sceneArray )
		{
			// Each loop pass has its own court variable, so each lambda builds the court named by
			// its own key.
			Application.scenes[ court ] = () => Build_Court( court );
		}
		// Both player paths share one builder, so the two models give identical objects.
		Resources.prefabs[ "ShotDerby/D_team_center_lod_set" ] = Build_Player;
		Resources.prefabs[ "ShotDerby/D_team_forward_lod_set" ] = Build_Player;
		Resources.prefabs[ "ShotDerby/BasketBall" ] = Build_Ball;
	}

	/// <summary>
	/// A null parent makes a root object. localPosition is set after parenting, so it is relative
	/// to the parent, and isActive false creates the object switched off.
	/// </summary>
	static GameObject Make( string name, GameObject parent, Vector3 localPosition, bool isActive = true )
	{
		GameObject go = new GameObject( name );
		go.transform.parent = parent == null ? null : parent.transform;
		go.transform.localPosition = localPosition;
		go.SetActive( isActive );
		return go;
	}

	/// <summary>
	/// Each box gets its own object, whose tag code that meets it can compare; bounciness scales
	/// the bounce off it.
	/// </summary>
	static BoxCollider Make_Box( string name, GameObject parent, Vector3 localPosition, Vector3 size, string tag, float bounciness )
	{
		BoxCollider box = Make( name, parent, localPosition ).AddComponent< BoxCollider >();
		box.gameObject.tag = tag;
		box.size = size;
		box.material.bounciness = bounciness;
		return box;
	}

	static UILabel Make_Label( string name, GameObject parent, string text )
	{
		UILabel label = Make( name, parent, Vector3.zero ).AddComponent< UILabel >();
		label.text = text;
		return label;
	}

	/// <summary>
	/// Five placeholder players stand in a row at x = -4, -2, 0, 2, 4 on the given z, under one
	/// root that InPlayTeam.Set_ShotDerby can switch off player by player.
	/// </summary>
	static InPlayTeam Make_Side( string name, float z )
	{
		InPlayTeam side = Make( name, null, Vector3.zero ).AddComponent< InPlayTeam >();
		side.players = new GameObject[ 5 ];
		for( int i = 0; i < 5; i++ )
		{
			side.players[ i ] = Make( name + "_player" + i, side.gameObject, new Vector3( i * 2f - 4f, 0f, z ) );
		}
		return side;
	}

	static void Build_Game()
	{
		// Adding InPlayManager runs its Awake at once, so InPlayManager.Instance is set before the
		// rest of the scene is built.
		InPlayManager manager = Make( "InPlayManager", null, Vector3.zero ).AddComponent< InPlayManager >();
		manager.north = Make_Side( "north", -10f );
		manager.south = Make_Side( "south", 10f );

		Make_Box( "Floor", null, new Vector3( 0f, -0.5f, 0f ), new Vector3( 60f, 1f, 60f ), "Floor", 0.5f );
		// The board is 7.2 wide and 3 tall around height 4, so its lower edge at 2.5 lies below
		// the rim at 3.05. Its front face is 0.5 behind the hoop centre, and bounciness 1 returns
		// the full speed off it.
		Make_Box( "BackBoard", null, new Vector3( 0f, 4f, -0.55f ), new Vector3( 7.2f, 3f, 0.1f ), "BackBoard", 1f );
		// pos_BackBoard is at rim height, 0.76 behind the hoop centre and so behind the board;
		// long swipes are aimed at it.
		manager.pos_BackBoard = Make( "pos_BackBoard", null, new Vector3( 0f, 3.05f, -0.76f ) ).transform;

		// The GoalHoop object stands at rim height 3.05, but its trigger box is moved 0.55 down to
		// 2.5, so the ball meets it only after dropping through the ring.
		BoxCollider trigger = Make_Box( "GoalHoop", null, new Vector3( 0f, 3.05f, 0f ), new Vector3( 0.6f, 0.1f, 0.6f ), "Goal", 0f );
		trigger.isTrigger = true;
		trigger.center = new Vector3( 0f, -0.55f, 0f );
		// Eight posts 0.4 from the hoop axis make the ring solid. They stand at 22.5° plus
		// multiples of 45°, so none lies straight along x or z. They are children of the trigger
		// object, so the trigger's centre offset does not move them and they stay at 3.05.
		for( int i = 0; i < 8; i++ )
		{
			float angle = ( i + 0.5f ) * (float)System.Math.PI / 4f;
			Make_Box( "Rim", trigger.gameObject, new Vector3( (float)System.Math.Sin( angle ), 0f, (float)System.Math.Cos( angle ) ) * 0.4f, new Vector3( 0.04f, 0.2f, 0.04f ), "Goal", 0.2f );
		}
		manager.southGoal = trigger.gameObject.AddComponent< GoalHoop >();
		manager.southGoal.effect_Net = Make( "Net", trigger.gameObject, Vector3.zero ).AddComponent< ParticleSystem >();
		manager.southGoal.tween_Ring = Make( "Ring", trigger.gameObject, Vector3.zero ).AddComponent< TweenRotation >();
		// GoalHoop plays this forward from the start, so each rim hit snaps the ring to a 5° tilt
		// about x and eases it back to level over 0.3 s.
		manager.southGoal.tween_Ring.from = new Vector3( 5f, 0f, 0f );
		manager.southGoal.tween_Ring.duration = 0.3f;
		// Disabled tweens do not run, so the ring, the camera and the ball spin stay still until
		// something plays them.
		manager.southGoal.tween_Ring.enabled = false;

		GameObject cameraObject = Make( "Camera", null, Vector3.zero );
		manager.gameViewCamera = cameraObject.AddComponent< Camera >();
		cameraObject.AddComponent< TweenRotation >().duration = 0.3f;
		cameraObject.GetComponent< TweenRotation >().enabled = false;

		GameObject managers = Make( "Managers", null, Vector3.zero );
		managers.AddComponent< Account_Manager >();
		managers.AddComponent< Sound_Manager >();

		UI_ShotDerbyIngame ui = Make( "UI", null, Vector3.zero ).AddComponent< UI_ShotDerbyIngame >();
		ui.label_GoalType = Make_Label( "GoalType", ui.gameObject, "" );
		// The HUD, tutorial, sync and result roots start switched off, and their labels stay
		// hidden until the UI turns a root on.
		ui.root_Game = Make( "root_Game", ui.gameObject, Vector3.zero, false );
		ui.label_Score = Make_Label( "Score", ui.root_Game, "0" );
		ui.label_Combo = Make_Label( "Combo", ui.root_Game, "" );
		ui.label_Timer = Make_Label( "Time", ui.root_Game, "" );
		ui.label_Fever = Make_Label( "Fever", ui.root_Game, "0%" );
		ui.root_Tutorial = Make( "root_Tutorial", ui.gameObject, Vector3.zero, false );
		ui.label_Tutorial = Make_Label( "Tutorial", ui.root_Tutorial, "" );
		// The tutorial hand is left enabled and loops between 0 and 100 pixels up, but it only
		// moves while root_Tutorial is active.
		ui.tween_Hand = Make( "Hand", ui.root_Tutorial, Vector3.zero ).AddComponent< TweenPosition >();
		ui.tween_Hand.to = new Vector3( 0f, 100f, 0f );
		ui.tween_Hand.loop = true;
		ui.root_Sync = Make( "root_Sync", ui.gameObject, Vector3.zero, false );
		Make_Label( "Sync", ui.root_Sync, "Waiting for the opponent" );
		ui.root_Result = Make( "root_Result", ui.gameObject, Vector3.zero, false );
		ui.label_Result = Make_Label( "Result", ui.root_Result, "" );

		Lobby_Shotderby lobby = Make( "Lobby", null, Vector3.zero ).AddComponent< Lobby_Shotderby >();
		// The lobby's label sits on the lobby object itself, so hiding the lobby also hides its
		// text.
		lobby.label_Lobby = lobby.gameObject.AddComponent< UILabel >();
	}

	static void Build_Court( string court )
	{
		GameObject go = Make( "GameLogic", null, Vector3.zero );
		go.AddComponent< GameLogic_Shotderby >();
		// Each court's texture is looked up under Court/ by the scene name.
		go.AddComponent< CourtInfo >().tex_Court = Resources.Load< Texture >( "Court/" + court );
	}

	static GameObject Build_Player()
	{
		GameObject go = Make( "Player", null, Vector3.zero );
		Player_ShotDerby player = go.AddComponent< Player_ShotDerby >();
		player.ren = go.AddComponent< Renderer >();
		// The hand, 2.2 up, is where a new ball is parented and held during the dribble.
		player.hand = Make( "Hand", go, new Vector3( 0f, 2.2f, 0f ) ).transform;
		return go;
	}

	static GameObject Build_Ball()
	{
		GameObject go = Make( "BasketBall", null, Vector3.zero );
		go.tag = "Ball";
		// The ball starts kinematic, so physics leaves it in the hand until Player_ShotDerby.Shoot
		// clears the flag.
		go.AddComponent< Rigidbody >().isKinematic = true;
		// The physics takes half of this 0.24 width, 0.12, as the ball's radius.
		go.AddComponent< BoxCollider >().size = Vector3.one * 0.24f;
		go.AddComponent< Renderer >();
		TweenRotation spin = go.AddComponent< TweenRotation >();
		// Once enabled, the spin swings the ball through two full turns about x and back.
		spin.to = new Vector3( 720f, 0f, 0f );
		spin.loop = true;
		spin.enabled = false;

		BasketBall_Shotderby ball = go.AddComponent< BasketBall_Shotderby >();
		// The ball's effects start switched off.
		ball.effect_Shoot = Make( "effect_Shoot", go, Vector3.zero, false ).AddComponent< ParticleSystem >();
		ball.effect1_Special = Make( "effect1_Special", go, Vector3.zero, false );
		ball.effect2_Special = Make( "effect2_Special", go, Vector3.zero, false );
		ball.specialMap = Resources.Load< Texture >( "ShotDerby/specialMap" );
		return go;
	}
}
