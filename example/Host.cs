// The host: plays the engine's part. It loads "2. Game", runs frames at 1/60 s and turns each typed
// line into a swipe, a wait, a button press or a message from the opponent.
using System;
using System.Globalization;
using UnityEngine;

public static class Host
{
	public static void Main()
	{
		Start();
		string line;
		while( ( line = Console.ReadLine() ) != null )
		{
			Run( line );
		}
	}

	public static void Start()
	{
		ShotDerby_Content.Register();
		Application.LoadLevel( "2. Game" );
		Engine.Frame();
	}

	/// <summary>
	/// swipe DX DY: pressed, moved over four frames, released. wait S: S seconds of frames.
	/// click OBJECT METHOD: METHOD sent to the scene object. net TEXT: the opponent's message.
	/// </summary>
	public static void Run( string line )
	{
		string[] words = line.Split( ' ', StringSplitOptions.RemoveEmptyEntries );
		if( words.Length == 0 ) return;

		if( words[ 0 ] == "swipe" )
		{
			Vector3 from = new Vector3( 300f, 200f, 0f ), swipe = new Vector3( Parse( words[ 1 ] ), Parse( words[ 2 ] ), 0f );
			Input.mousePosition = from;
			Input.buttonDown = true;
			Engine.Frame();
			Input.buttonDown = false;
			for( int i = 1; i <= 4; i++ )
			{
				Input.mousePosition = from + swipe * ( i / 4f );
				Input.buttonUp = i == 4;
				Engine.Frame();
			}
			Input.buttonUp = false;
		}
		else if( words[ 0 ] == "wait" )
		{
			for( int i = (int)Math.Round( Parse( words[ 1 ] ) / Time.deltaTime ); i > 0; i-- ) Engine.Frame();
		}
		else if( words[ 0 ] == "click" )
		{
			GameObject.Find( words[ 1 ] )?.SendMessage( words[ 2 ] );
		}
		else if( words[ 0 ] == "net" )
		{
			MatchService.Receive( line.Trim().Substring( 4 ) );
		}
	}

	static float Parse( string word )
	{
		return float.Parse( word, CultureInfo.InvariantCulture );
	}
}
