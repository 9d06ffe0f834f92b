/*
 * Plays sound through three AudioSources that Awake adds to its own object and keeps in static
 * fields, so the static methods work only after a Sound_Manager has awoken. Clips are loaded from
 * Resources under Sound/ by name, and effects use the enum member's name. Fever music plays on the
 * second music source, which Stop_BGM2 stops without touching the main music, and the volume calls
 * read and set only the main source.
 */
using UnityEngine;

/// <summary>
/// Effect, music and second-music (fever) sources; each clip is loaded by its name.
/// </summary>
public class Sound_Manager : MonoBehaviour
{
	static AudioSource source_Effect;
	static AudioSource source_BGM;
	static AudioSource source_BGM2;

	private void Awake()
	{
		source_Effect = gameObject.AddComponent< AudioSource >();
		source_BGM = gameObject.AddComponent< AudioSource >();
		source_BGM2 = gameObject.AddComponent< AudioSource >();
	}

	static void PlayMusic( AudioSource source, string clipName )
	{
		source.clip = Resources.Load< AudioClip >( "Sound/" + clipName );
		source.loop = true;
		source.Play();
	}

	public static void PlaySound_Effect( SoundClipType type )
	{
		source_Effect.PlayOneShot( Resources.Load< AudioClip >( "Sound/" + type ) );
	}

	public static void PlaySound_InGameBGM() { PlayMusic( source_BGM, "InGameBGM" ); }
	public static void PlaySound_InGameBGM2() { PlayMusic( source_BGM, "InGameBGM2" ); }
	public static void PlaySound_InGameBGM3() { PlayMusic( source_BGM, "InGameBGM3" ); }
	public static void PlaySound_InGameBGMWin() { PlayMusic( source_BGM, "InGameBGMWin" ); }
	public static void PlaySound_InGameBGMFever() { PlayMusic( source_BGM2, "InGameBGMFever" ); }

	public static void Stop_BGM2()
	{
		source_BGM2.Stop();
	}

	public static void SetVolume_BGM( float volume )
	{
		source_BGM.volume = volume;
	}

	public static float GetVolume()
	{
		return source_BGM.volume;
	}
}
