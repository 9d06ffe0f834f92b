using UnityEngine;

/// <summary>
/// The goal trigger: shakes the ring when the ball hits it and plays the net on a goal.
/// </summary>
public class GoalHoop : MonoBehaviour
{
	public TweenRotation tween_Ring;
	public ParticleSystem effect_Net;

	public void ShotderbyCollisionRing()
	{
		tween_Ring.PlayForward();
		tween_Ring.ResetToBeginning();
	}

	void SendMessage_ShotderbyGoalSuccess()
	{
		effect_Net.Play();
	}

	void SendMessage_ShotderbyComoboGoalSuccess()
	{
		effect_Net.Play();
	}
}
