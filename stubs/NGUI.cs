// Stand-in for NGUI: tweens that really run, and a label whose shown text is printed: the screen.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float delay, duration = 1f;
	public bool loop;
	float factor, wait;
	int direction = 1;
	List< Action > onFinished = new List< Action >();

	public void SetOnFinished( Action finished )
	{
		onFinished.Clear();
		onFinished.Add( finished );
	}

	public void PlayForward() { Play( 1 ); }
	public void PlayReverse() { Play( -1 ); }

	void Play( int direction )
	{
		this.direction = direction;
		wait = delay;
		enabled = true;
	}

	public void ResetToBeginning()
	{
		factor = direction > 0 ? 0f : 1f;
		Sample( factor );
	}

	void Update()
	{
		if( ( wait -= Time.deltaTime ) > 0f ) return;
		factor = Math.Clamp( factor + direction * Time.deltaTime / duration, 0f, 1f );
		Sample( factor );
		if( factor != ( direction > 0 ? 1f : 0f ) ) return;
		if( loop )
		{
			// In this stub a looping tween swings back and forth like NGUI's PingPong style,
			// rather than restarting as NGUI's Loop style does.
			direction = -direction;
			return;
		}
		enabled = false;
		foreach( Action finished in onFinished.ToArray() ) finished();
	}

	protected abstract void Sample( float factor );
}

public class TweenRotation : UITweener
{
	public Vector3 from, to;
	protected override void Sample( float factor ) { transform.localEulerAngles = Vector3.Lerp( from, to, factor ); }
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void Sample( float factor ) { transform.localPosition = Vector3.Lerp( from, to, factor ); }
}

public class UILabel : MonoBehaviour
{
	string shown = "";

	public string text
	{
		get { return shown; }
		set
		{
			if( value != shown && gameObject.activeInHierarchy ) Print( value );
			shown = value;
		}
	}

	void OnEnable() { Print( shown ); }

	void Print( string value )
	{
		if( value != "" ) Console.WriteLine( gameObject.name + ": " + value );
	}
}
