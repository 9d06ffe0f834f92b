using UnityEngine;

/// <summary>
/// A shot derby player: dribbles a ball, throws it on a swipe (the own player) or a message (the
/// opponent), and walks between the shooting spots.
/// </summary>
public class Player_ShotDerby : MonoBehaviour
{
	public class State
	{
		public PlayerState_ShotDerby stateType;
	}

	public bool isMe;
	public BasketBall_Shotderby ball;
	public Transform hand;
	public Renderer ren;
	public int curPosIndex;
	public int movePosIndex;
	public bool isSwipeStart;
	public int enemyComboCount;
	public State currentState = new State();

	public float moveSpeed = 6f;
	public float flightTime = 1.3f;
	Vector3 swipeStartPos;
	int shootCount;

	private void Start()
	{
		ChangeState( PlayerState_ShotDerby.ShotDerby_Dribble, true );
	}

	/// <summary>
	/// isForce enters the state again when already in it. A new ball comes on entering Dribble with
	/// none in hand.
	/// </summary>
	public void ChangeState( PlayerState_ShotDerby state, bool isForce )
	{
		if( currentState.stateType == state && isForce == false ) return;
		currentState.stateType = state;

		if( state == PlayerState_ShotDerby.ShotDerby_Dribble && ( ball == null || ball.transform.parent == null ) )
		{
			ball = ( Instantiate( Resources.Load( "ShotDerby/BasketBall" ) ) as GameObject ).GetComponent< BasketBall_Shotderby >();
			ball.player = this;
			ball.transform.parent = hand;
			ball.transform.localPosition = Vector3.zero;
		}
		else if( state == PlayerState_ShotDerby.ShotDerby_Move && isMe == true )
		{
			GameLogic_Shotderby.instance.StopCamTween();
		}
	}

	public void ChangeToMove( int posIndex )
	{
		movePosIndex = posIndex;
		ChangeState( PlayerState_ShotDerby.ShotDerby_Move, false );

		if( isMe == true && GameLogic_Shotderby.instance.playerEnemy != null )
		{
			NetworkHandler_Shotderby.Send_Move( posIndex );
		}
	}

	public void ChangeToResult()
	{
		ChangeState( PlayerState_ShotDerby.ShotDerby_Result, false );
	}

	/// <summary>
	/// 0 is the farthest ring of five spots, 3 the two close spots.
	/// </summary>
	public int ShootAreaIndex()
	{
		return curPosIndex / 5;
	}

	private void Update()
	{
		if( currentState.stateType == PlayerState_ShotDerby.ShotDerby_Move )
		{
			Vector3 target = GameLogic_Shotderby.instance.shootPosArray[ movePosIndex ];
			Vector3 way = target - transform.position;
			float step = moveSpeed * Time.deltaTime;
			transform.position = way.magnitude <= step ? target : transform.position + way.normalized * step;

			Vector3 look = GameLogic_Shotderby.instance.groundGoalPos - transform.position;
			transform.localEulerAngles = new Vector3( 0f, (float)( System.Math.Atan2( look.x, look.z ) * 180.0 / System.Math.PI ), 0f );

			if( way.magnitude <= step )
			{
				curPosIndex = movePosIndex;
				ChangeState( PlayerState_ShotDerby.ShotDerby_Dribble, false );
			}
		}
		else if( currentState.stateType == PlayerState_ShotDerby.ShotDerby_Dribble && isMe == true && ball != null )
		{
			if( Input.GetMouseButtonDown( 0 ) == true )
			{
				swipeStartPos = Input.mousePosition;
				isSwipeStart = true;
			}
			else if( isSwipeStart == true && Input.GetMouseButtonUp( 0 ) == true )
			{
				isSwipeStart = false;
				shootCount++;
				Shoot( Calcu_ShootVelocity( Input.mousePosition - swipeStartPos ), GameLogic_Shotderby.instance.isFeverMode, shootCount % 5 == 0 );
			}
		}
	}

	/// <summary>
	/// The ball reaches its aim point after flightTime. A swipe of 200 to 450 pixels up aims at the
	/// hoop, a longer one at pos_BackBoard (the hoop's mirror image behind the board, so the
	/// bounce goes in), a shorter one 1.2 units short; each pixel sideways moves the aim 4 mm.
	/// </summary>
	Vector3 Calcu_ShootVelocity( Vector3 swipe )
	{
		GameLogic_Shotderby gameLogic = GameLogic_Shotderby.instance;
		Vector3 start = ball.transform.position;
		Vector3 aim = gameLogic.goal.transform.position;
		Vector3 dir = aim - start;
		dir.y = 0f;
		dir = dir.normalized;

		if( swipe.y > 450f )
		{
			aim = gameLogic.pos_BackBoard.position;
		}
		else if( swipe.y < 200f )
		{
			aim = aim - dir * 1.2f;
		}
		aim = aim + new Vector3( dir.z, 0f, -dir.x ) * ( swipe.x * 0.004f );

		Vector3 velocity = ( aim - start ) / flightTime;
		velocity.y += 0.5f * 9.81f * ( flightTime + Time.deltaTime );
		return velocity;
	}

	/// <summary>
	/// Throws the ball in hand; the own player's throw tilts the camera and, in a match, is sent.
	/// </summary>
	public void Shoot( Vector3 velocity, bool isFeverMode, bool isSpecial )
	{
		ChangeState( PlayerState_ShotDerby.ShotDerby_Shoot, false );
		ball.transform.parent = null;
		ball.rigidbody.isKinematic = false;
		if( isSpecial == true )
		{
			ball.Set_Special();
		}
		ball.ShootRelease( velocity, isFeverMode );

		if( isMe == true )
		{
			GameLogic_Shotderby.instance.CameraRotate();

			if( GameLogic_Shotderby.instance.playerEnemy != null )
			{
				NetworkHandler_Shotderby.Send_Shoot( curPosIndex, velocity, isFeverMode, isSpecial, GameLogic_Shotderby.instance.comboCount );
			}
		}
	}
}
