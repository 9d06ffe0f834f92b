// Stand-in for the Unity engine: only the members the project calls, no rendering. Points against
// boxes for physics; scenes and prefabs are registered by the project; the host calls Engine.Frame().
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3( float x, float y, float z ) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3( 0f, 0f, 0f );
		public static Vector3 one => new Vector3( 1f, 1f, 1f );
		public static Vector3 forward => new Vector3( 0f, 0f, 1f );
		public static Vector3 right => new Vector3( 1f, 0f, 0f );
		public static Vector3 left => new Vector3( -1f, 0f, 0f );
		public float this[ int i ]
		{
			get { return i == 0 ? x : i == 1 ? y : z; }
			set { if( i == 0 ) x = value; else if( i == 1 ) y = value; else z = value; }
		}
		public float magnitude => (float)Math.Sqrt( x * x + y * y + z * z );
		public Vector3 normalized => magnitude > 1e-5f ? this * ( 1f / magnitude ) : zero;
		public static float Dot( Vector3 a, Vector3 b ) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 Lerp( Vector3 a, Vector3 b, float t ) { return a + ( b - a ) * t; }
		public static Vector3 operator +( Vector3 a, Vector3 b ) { return new Vector3( a.x + b.x, a.y + b.y, a.z + b.z ); }
		public static Vector3 operator -( Vector3 a, Vector3 b ) { return new Vector3( a.x - b.x, a.y - b.y, a.z - b.z ); }
		public static Vector3 operator *( Vector3 a, float f ) { return new Vector3( a.x * f, a.y * f, a.z * f ); }
		public static Vector3 operator /( Vector3 a, float f ) { return a * ( 1f / f ); }
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles;
		public static Quaternion identity => new Quaternion();
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		public string name;
		internal bool destroyed;

		static bool Alive( Object o ) { return (object)o != null && o.destroyed == false; }
		public static bool operator ==( Object a, Object b ) { return Alive( a ) ? (object)a == b : Alive( b ) == false; }
		public static bool operator !=( Object a, Object b ) { return !( a == b ); }
		public override bool Equals( object o ) { return base.Equals( o ); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static void Destroy( Object obj, float t = 0f ) { Engine.destroys.Add( ( obj, Time.time + t ) ); }
		/// <summary>
		/// This stub's Instantiate calls the builder registered for the prefab and returns a new
		/// object, rather than copying the original as Unity does.
		/// </summary>
		public static Object Instantiate( Object original ) { return ( (GameObject)original ).build(); }
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;
		internal List< Component > components = new List< Component >();
		internal Func< GameObject > build;

		internal GameObject( Func< GameObject > build ) { this.build = build; }
		public GameObject( string name )
		{
			this.name = name;
			Engine.objects.Add( this );
			transform = AddComponent< Transform >();
		}

		public bool activeInHierarchy => activeSelf && ( transform.parent == null || transform.parent.gameObject.activeInHierarchy );

		public void SetActive( bool value )
		{
			bool wasActive = activeSelf;
			activeSelf = value;
			// Turning an object off calls no OnDisable here, unlike Unity. Turning it on calls
			// OnEnable on every component below it, even on children that stay inactive.
			if( value && wasActive == false ) foreach( Component c in GetComponentsInChildren< Component >() ) Engine.Call( c, "OnEnable" );
		}

		public T AddComponent< T >() where T : Component, new()
		{
			T c = new T { gameObject = this };
			components.Add( c );
			// Awake runs at once here even when the object is inactive, whereas Unity holds it
			// back until the object is first activated.
			Engine.Call( c, "Awake" );
			return c;
		}

		public T GetComponent< T >() { return components.OfType< T >().FirstOrDefault(); }
		public T[] GetComponentsInChildren< T >()
		{
			return components.OfType< T >().Concat( transform.children.SelectMany( t => t.gameObject.GetComponentsInChildren< T >() ) ).ToArray();
		}

		public void SendMessage( string method, object arg = null )
		{
			foreach( Component c in components.ToArray() ) Engine.Call( c, method, arg );
		}

		public static GameObject Find( string name ) { return Engine.objects.FirstOrDefault( g => g.name == name && g.activeInHierarchy ); }
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public Rigidbody rigidbody => GetComponent< Rigidbody >();
		public Collider collider => GetComponent< Collider >();
		public Renderer renderer => GetComponent< Renderer >();
		public T GetComponent< T >() { return gameObject.GetComponent< T >(); }
		public T[] GetComponentsInChildren< T >() { return gameObject.GetComponentsInChildren< T >(); }
		/// <summary>
		/// options is ignored, so a message that nothing handles is dropped silently, where Unity
		/// reports an error for RequireReceiver.
		/// </summary>
		public void SendMessage( string method, SendMessageOptions options ) { gameObject.SendMessage( method ); }
		public bool CompareTag( string tag ) { return gameObject.tag == tag; }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		public void StartCoroutine( IEnumerator routine ) { Engine.Resume( this, routine ); }
	}

	public class Transform : Component
	{
		public Vector3 localPosition, localEulerAngles, localScale = Vector3.one;
		internal List< Transform > children = new List< Transform >();
		Transform parentTransform;

		/// <summary>Keeps the world position, as Unity does.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				if( parentTransform != null ) parentTransform.children.Remove( this );
				parentTransform = value;
				if( value != null ) value.children.Add( this );
				position = world;
			}
		}

		public Quaternion localRotation
		{
			get { return new Quaternion { eulerAngles = localEulerAngles }; }
			set { localEulerAngles = value.eulerAngles; }
		}

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.TransformPoint( localPosition ); }
			set { localPosition = parent == null ? value : parent.InverseTransformPoint( value ); }
		}

		public Vector3 forward => TransformPoint( Vector3.forward ) - TransformPoint( Vector3.zero );

		// Unity's order: z, then x, then y.
		Vector3 TransformPoint( Vector3 p )
		{
			// localScale is never applied here, unlike Unity.
			p = Turn( Turn( Turn( p, 2, localEulerAngles.z ), 0, localEulerAngles.x ), 1, localEulerAngles.y ) + localPosition;
			return parent == null ? p : parent.TransformPoint( p );
		}

		Vector3 InverseTransformPoint( Vector3 p )
		{
			if( parent != null ) p = parent.InverseTransformPoint( p );
			return Turn( Turn( Turn( p - localPosition, 1, -localEulerAngles.y ), 0, -localEulerAngles.x ), 2, -localEulerAngles.z );
		}

		static Vector3 Turn( Vector3 v, int axis, float degrees )
		{
			float r = degrees * (float)Math.PI / 180f, c = (float)Math.Cos( r ), s = (float)Math.Sin( r );
			if( axis == 0 ) return new Vector3( v.x, v.y * c - v.z * s, v.y * s + v.z * c );
			if( axis == 1 ) return new Vector3( v.x * c + v.z * s, v.y, v.z * c - v.x * s );
			return new Vector3( v.x * c - v.y * s, v.x * s + v.y * c, v.z );
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
	}

	public class PhysicMaterial
	{
		public float bounciness;
	}

	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		public PhysicMaterial material = new PhysicMaterial();
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
	}

	public class Collision
	{
		public Collider collider;
	}

	public class Texture : Object { }
	public class AudioClip : Object { }

	public class Material
	{
		public Dictionary< string, Texture > textures = new Dictionary< string, Texture >();
		public void SetTexture( string property, Texture texture ) { textures[ property ] = texture; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Clear() { }
	}

	public class Camera : Behaviour { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop, isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		/// <summary>
		/// Nothing is played here, whereas Unity plays the clip over what the source is already
		/// playing.
		/// </summary>
		public void PlayOneShot( AudioClip oneShot ) { }
	}

	public class WaitForSeconds
	{
		public float seconds;
		public WaitForSeconds( float seconds ) { this.seconds = seconds; }
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		public static void InitState( int seed ) { random = new System.Random( seed ); }
		public static float value => (float)random.NextDouble();
		public static int Range( int min, int max ) { return random.Next( min, max ); }
		public static float Range( float min, float max ) { return min + ( max - min ) * value; }
	}

	public static class Time
	{
		public static float deltaTime = 1f / 60f;
		public static float time => Engine.frameCount * deltaTime;
	}

	/// <summary>Set by the host for the frame in which the button goes down or up.</summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool buttonDown, buttonUp;
		/// <summary>
		/// The button number is ignored, so every button reads as the one the host sets.
		/// </summary>
		public static bool GetMouseButtonDown( int button ) { return buttonDown; }
		public static bool GetMouseButtonUp( int button ) { return buttonUp; }
	}

	public static class Resources
	{
		public static Dictionary< string, Func< GameObject > > prefabs = new Dictionary< string, Func< GameObject > >();
		/// <summary>
		/// A path with no registered builder throws KeyNotFoundException here, where Unity returns
		/// null. The object returned is only a template that Instantiate builds from.
		/// </summary>
		public static Object Load( string path ) { return new GameObject( prefabs[ path ] ) { name = path }; }
		/// <summary>Art: a placeholder that has only its name.</summary>
		public static T Load< T >( string path ) where T : Object, new() { return new T { name = path }; }
	}

	public static class Application
	{
		public static Dictionary< string, Action > scenes = new Dictionary< string, Action >();
		public static string persistentDataPath = System.IO.Path.Combine( Environment.GetFolderPath( Environment.SpecialFolder.LocalApplicationData ), "ShotDerby" );

		public static void LoadLevel( string scene )
		{
			Engine.loads.Add( () =>
			{
				foreach( GameObject g in Engine.objects.Where( g => g.transform.parent == null ).ToArray() ) Engine.DestroyNow( g );
				scenes[ scene ]();
			} );
		}

		public static void LoadLevelAdditive( string scene ) { Engine.loads.Add( scenes[ scene ] ); }
	}

	/// <summary>The frame loop: Start and Update, coroutines, physics, then destroys and scene loads at frame end.</summary>
	public static class Engine
	{
		internal static List< GameObject > objects = new List< GameObject >();
		internal static List< ( Object obj, float time ) > destroys = new List< ( Object, float ) >();
		internal static List< Action > loads = new List< Action >();
		static List< ( MonoBehaviour owner, IEnumerator routine, int frame, float time ) > routines = new List< ( MonoBehaviour, IEnumerator, int, float ) >();
		public static int frameCount;

		public static void Frame()
		{
			foreach( MonoBehaviour m in objects.ToArray().SelectMany( g => g.components.OfType< MonoBehaviour >() ).ToArray() )
			{
				if( m.destroyed || m.enabled == false || m.gameObject.activeInHierarchy == false ) continue;
				if( m.started == false )
				{
					m.started = true;
					Call( m, "Start" );
				}
				Call( m, "Update" );
			}
			foreach( var r in routines.ToArray() )
			{
				// Only a destroyed owner ends its coroutines here, whereas Unity also stops them
				// when the owner's object is deactivated.
				if( r.owner.destroyed ) routines.Remove( r );
				else if( frameCount > r.frame && Time.time + 1e-4f >= r.time )
				{
					routines.Remove( r );
					Resume( r.owner, r.routine );
				}
			}
			Physics();
			frameCount++;
			foreach( var d in destroys.Where( d => d.time <= Time.time + 1e-4f ).ToArray() )
			{
				destroys.Remove( d );
				DestroyNow( d.obj );
			}
			Action[] pending = loads.ToArray();
			loads.Clear();
			foreach( Action load in pending ) load();
		}

		internal static void Resume( MonoBehaviour owner, IEnumerator routine )
		{
			if( routine.MoveNext() == false ) return;
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			routines.Add( ( owner, routine, frameCount, Time.time + ( wait == null ? 0f : wait.seconds ) ) );
		}

		internal static void DestroyNow( Object obj )
		{
			if( obj.destroyed ) return;
			if( obj is GameObject g )
			{
				foreach( Transform child in g.transform.children.ToArray() ) DestroyNow( child.gameObject );
				foreach( Component c in g.components.ToArray() ) DestroyNow( c );
				g.transform.parent?.children.Remove( g.transform );
				objects.Remove( g );
			}
			else if( obj is Component c )
			{
				if( c is Behaviour b && b.enabled ) Call( c, "OnDisable" );
				Call( c, "OnDestroy" );
				c.gameObject.components.Remove( c );
			}
			obj.destroyed = true;
		}

		/// <summary>Calls a message by name, public or not, with or without its one argument.</summary>
		internal static void Call( object target, string method, object arg = null )
		{
			for( Type t = target.GetType(); t != typeof( Component ); t = t.BaseType )
			{
				MethodInfo m = t.GetMethod( method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly );
				if( m == null ) continue;
				m.Invoke( target, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null );
				return;
			}
		}

		/// <summary>Moves each falling body and tests its point against every other enabled box, its radius folded in.</summary>
		static void Physics()
		{
			GameObject[] active = objects.Where( g => g.activeInHierarchy ).ToArray();
			BoxCollider[] boxes = active.SelectMany( g => g.components.OfType< BoxCollider >() ).Where( b => b.enabled ).ToArray();
			foreach( Rigidbody body in active.SelectMany( g => g.components.OfType< Rigidbody >() ).ToArray() )
			{
				if( body.isKinematic || body.destroyed ) continue;
				BoxCollider own = body.GetComponent< BoxCollider >();
				float radius = own == null ? 0f : own.size.x / 2f;
				body.velocity.y -= 9.81f * Time.deltaTime;
				Vector3 from = body.transform.position, to = from + body.velocity * Time.deltaTime;
				foreach( BoxCollider box in boxes )
				{
					Vector3 centre = box.transform.position + box.center, half = box.size * 0.5f + Vector3.one * radius;
					if( box.gameObject == body.gameObject || Inside( to, centre, half ) == false || Inside( from, centre, half ) ) continue;
					if( box.isTrigger )
					{
						// Only the moving body's object is told here, whereas Unity also sends the
						// message to the object of the collider it met.
						body.gameObject.SendMessage( "OnTriggerEnter", box );
						continue;
					}
					// The axis it came in by is the one it crossed last.
					int axis = 0;
					float latest = -1f;
					for( int i = 0; i < 3; i++ )
					{
						float outside = Math.Abs( from[ i ] - centre[ i ] ) - half[ i ];
						float crossed = outside / ( Math.Abs( to[ i ] - from[ i ] ) + 1e-6f );
						if( outside >= 0f && crossed > latest )
						{
							latest = crossed;
							axis = i;
						}
					}
					to[ axis ] = centre[ axis ] + Math.Sign( from[ axis ] - centre[ axis ] ) * half[ axis ];
					// Only the box's bounciness counts here, on one axis and with no friction,
					// whereas Unity combines both colliders' materials.
					body.velocity[ axis ] *= -box.material.bounciness;
					body.gameObject.SendMessage( "OnCollisionEnter", new Collision { collider = box } );
				}
				body.transform.position = to;
			}
		}

		static bool Inside( Vector3 p, Vector3 centre, Vector3 half )
		{
			return Math.Abs( p.x - centre.x ) < half.x && Math.Abs( p.y - centre.y ) < half.y && Math.Abs( p.z - centre.z ) < half.z;
		}
	}
}
