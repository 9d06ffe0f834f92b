/*
 * Follows one thrown ball from release to its end and reports the result. ShootRelease resets the
 * shot as clean and unscored. After that, a backboard hit makes it bank, and a Goal-tagged
 * collider other than the goal's own object makes a non-bank shot normal. Entering the Goal
 * trigger while falling reports a goal to the tutorial if one exists, otherwise to
 * GameLogic_Shotderby. Each frame, Check_BallStop nudges a stalled ball and Check_BallDown hands a
 * low, falling ball to ChangeState, which handles misses, moves the player on and destroys the
 * ball.
 */
using UnityEngine;

public class BasketBall_Shotderby : MonoBehaviour {

	public Player_ShotDerby player;
	public ShotderbyGoalType goalType;

	public ParticleSystem effect_Shoot;

	public bool isGoalSuccess;
	public bool isFeverMode;
	public bool isSpecial;
	public GameObject effect1_Special;
	public GameObject effect2_Special;

	TweenRotation tweenRotation;
	public Texture specialMap;

	private void Awake()
	{
		tweenRotation = GetComponent< TweenRotation >();
	}

	/// <summary>
	/// Called for each throw; it clears the last shot's result so goalType starts as clean and only
	/// collisions can lower it.
	/// </summary>
	public void ShootRelease( Vector3 vel, bool isFeverMode )
	{
		goalType = ShotderbyGoalType.GoalType_Clean;
		isGoalSuccess = false;

		this.isFeverMode = isFeverMode;
		rigidbody.velocity = vel;

		tweenRotation.enabled = true;

		if( isFeverMode )
		{
			BallEffect_Start();
		}
	}

	private void BallEffect_Start()
	{
		effect_Shoot.gameObject.SetActive( true );
		effect_Shoot.Clear();
		effect_Shoot.Play();
	}

	public void BallEffect_Stop()
	{
		// The guard lets every contact call this, while the stop and clear run only once per
		// started effect.
		if( effect_Shoot.gameObject.activeSelf == true )
		{
			effect_Shoot.Stop();
			effect_Shoot.Clear();
			effect_Shoot.gameObject.SetActive( false );
		}
	}

	public void Set_Special()
	{
		effect1_Special.SetActive( true );
		isSpecial = true;

		renderer.material.SetTexture( "_MainTex", specialMap );
	}

	private void Update()
	{
		Check_BallStop();
		Check_BallDown();
	}

	private void Check_BallDown()
	{
		if( player == null ) return;

		// The shot ends once a non-kinematic ball is falling below height 2.5; a ball still rising
		// at that height is ignored.
		if( rigidbody.isKinematic == false )
		{
			if( rigidbody.velocity.y < 0f )
			{
				if( transform.position.y < 2.50f )
				{
					ChangeState();
				}
			}
		}
	}

	void ChangeState()
	{
		if( player.isMe == false )
		{
			DestroyBall();
			return;
		}

		if( isGoalSuccess == false )
		{
			// A ball that touched nothing keeps the clean type and shows as a miss; one that hit
			// the board or the rim shows as oops.
			if( goalType == ShotderbyGoalType.GoalType_Clean )
			{
				UI_ShotDerbyIngame.instance.Set_GoalTypeText( ShotderbyGoalType.GoalType_Miss, false );
			}
			else
			{
				UI_ShotDerbyIngame.instance.Set_GoalTypeText( ShotderbyGoalType.GoalType_Oops, false );
			}
		
			Sound_Manager.PlaySound_Effect( SoundClipType.SoundClipType_Cheer3 );

			if( GameLogic_ShotderbyTutorial.instance != null )
			{
				GameLogic_ShotderbyTutorial.instance.GoalFail();
				DestroyBall();																																								
				return;
			}

			if( isFeverMode == false )
			{
				GameLogic_Shotderby.instance.Stop_Combo();
			}
		}
		
		// Outside fever, a player whose ball has no parent moves to another random spot;
		// otherwise, if this is still the player's ball, the player returns to dribbling.
		if( GameLogic_Shotderby.instance.isFeverMode == false && player.ball.transform.parent == null )
		{
			player.ChangeToMove( GameLogic_Shotderby.instance.Get_RandomShootPositionIndex( player.curPosIndex ) );
		}
		else if( player.ball == this )
		{
			player.ChangeState( PlayerState_ShotDerby.ShotDerby_Dribble, true );
		}

		DestroyBall();
	}

	private void DestroyBall()
	{
		// Removing the component at once stops further Update and collision handling, so the shot
		// cannot end twice, while the object itself lingers for two seconds.
		collider.material.bounciness = 0.5f;
		Destroy( gameObject, 2f );
		Destroy( this );
	}

	private float moveStopTime;
	/// <summary>
	/// A ball resting on the rim or floor for 0.3 s below 0.5 speed is pushed forward at 5 units so
	/// the shot always ends through Check_BallDown.
	/// </summary>
	private void Check_BallStop()
	{
		if( rigidbody.isKinematic == false )
		{
			if( rigidbody.velocity.magnitude <= 0.5f )
			{
				moveStopTime += Time.deltaTime;

				if( moveStopTime >= 0.3f )
				{
					rigidbody.velocity = Vector3.forward * 5f;
				}
			}
			else
			{
				moveStopTime = 0f;
			}
		}
		else
		{
			moveStopTime = 0f;
		}
	}

	void OnTriggerEnter( Collider other )
	{
		BallEffect_Stop();

		if( other.CompareTag( "Goal" ) == true )
		{
			if( rigidbody.velocity.y < 0f )
			{
				isGoalSuccess = true;

				// comboCount is -1 after a miss and 0 after the first goal, so the combo message
				// starts with the second goal in a row.
				if( player.isMe == true && isFeverMode == false && GameLogic_Shotderby.instance.comboCount >= 0 )
				{
					other.SendMessage( "SendMessage_ShotderbyComoboGoalSuccess", SendMessageOptions.DontRequireReceiver );
				}
				else
				{
					other.SendMessage( "SendMessage_ShotderbyGoalSuccess", SendMessageOptions.DontRequireReceiver );
				}

				if( GameLogic_ShotderbyTutorial.instance == null )
				{
					GameLogic_Shotderby.instance.GoalSuccess( player, goalType, isFeverMode, isSpecial );
				}
				else
				{
					GameLogic_ShotderbyTutorial.instance.GoalSuccess( goalType );
				}
			}
		}
	}


	void OnCollisionEnter( Collision collision )
	{
		BallEffect_Stop();

		if( collision.collider.CompareTag( "Floor" ) == true )
		{
			if( rigidbody.isKinematic == false )
			{
				rigidbody.velocity = rigidbody.velocity * 0.5f;
			}
		}
		else if( collision.collider.CompareTag( "BackBoard" ) == true )
		{
			goalType = ShotderbyGoalType.GoalType_Bank;
			Sound_Manager.PlaySound_Effect( SoundClipType.SoundClipType_ShootingBackBoard );
		}
		else if( collision.collider.CompareTag( "Goal" ) == true )
		{
			Sound_Manager.PlaySound_Effect( SoundClipType.SoundClipType_ShottingBounce );
			InPlayManager.Instance.southGoal.ShotderbyCollisionRing();

			// Touching the goal's own object only plays sounds; other Goal-tagged colliders lower
			// a clean shot to normal, but bank stays bank.
			if( collision.collider.gameObject != GameLogic_Shotderby.instance.goal.gameObject )
			{
			    if( goalType != ShotderbyGoalType.GoalType_Bank )
				{
					goalType = ShotderbyGoalType.GoalType_Normal;
				}
			}
		}
		else if( collision.collider.CompareTag( "Ball" ) == true )
		{
			if( player.isMe == true )
			{
				Sound_Manager.PlaySound_Effect( SoundClipType.SoundClipType_BallCheck );
			}
		}
	}
}
