/*
 * Plays sound effects from one persistent object. Awake adds ten identical AudioSources that all
 * load the clip at sound/s1 into a pool, plus a separate source f1 that loads sound/s2. PlaySound1
 * cycles through the pool, so repeated calls can overlap up to ten playbacks, while PlaySound2
 * restarts the single f1 source. StopAllSounds silences every source and rewinds the pool cursor,
 * and Start calls it once. Other code reaches the object through the static Instance(), which
 * returns null until Awake has run.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioManager : MonoBehaviour {
	/// <summary>
	/// Set in Awake, so a later AudioManager's Awake replaces it.
	/// </summary>
	static AudioManager					g_Instance;

	AudioSource							s1;
	AudioSource							s2;
	AudioSource							s3;
	AudioSource							s4;
	AudioSource							s5;
	AudioSource							s6;
	AudioSource							s7;
	AudioSource							s8;
	AudioSource							s9;
	AudioSource							s10;

	AudioSource							f1;

	/// <summary>
	/// Pool used by PlaySound1, filled in Awake with s1 to s10 in that order; f1 is kept out of it.
	/// </summary>
	List<AudioSource>					zSounds						= new List<AudioSource>();
	/// <summary>
	/// Index of the pool source that PlaySound1 plays next, kept within 0 to Count-1.
	/// </summary>
	int									soundIndex					= 0;

	//---------------------------------------------------------------
	// PUBLIC FUNCTION
	//---------------------------------------------------------------
	public static AudioManager Instance() {
		return g_Instance;
	}

	//---------------------------------------------------------------
	// LIFE CYCLE
	//---------------------------------------------------------------
	void Awake() {
		// Keeps the object across scene loads, so the sources and Instance() stay valid after a
		// level change.
		DontDestroyOnLoad( this );
	
		g_Instance											= this;

		// Each pooled source gets linear rolloff, no looping, volume 0.3 and pitch 0.8, and the
		// other nine repeat these settings.
		s1													= gameObject.AddComponent<AudioSource>();
		s1.rolloffMode										= AudioRolloffMode.Linear;
		s1.loop												= false;
		s1.volume											= 0.3f;
		s1.pitch											= 0.8f;
		s1.clip												= Resources.Load("sound/s1") as AudioClip;
		zSounds.Add( s1 );

		s2													= gameObject.AddComponent<AudioSource>();
		s2.rolloffMode										= AudioRolloffMode.Linear;
		s2.loop												= false;
		s2.volume											= 0.3f;
		s2.pitch											= 0.8f;
		s2.clip												= Resources.Load("sound/s1") as AudioClip;
		zSounds.Add( s2 );

		s3													= gameObject.AddComponent<AudioSource>();
		s3.rolloffMode										= AudioRolloffMode.Linear;
		s3.loop												= false;
		s3.volume											= 0.3f;
		s3.pitch											= 0.8f;
		s3.clip												= Resources.Load("sound/s1") as AudioClip;
		zSounds.Add( s3 );

		s4													= gameObject.AddComponent<AudioSource>();
		s4.rolloffMode										= AudioRolloffMode.Linear;
		s4.loop												= false;
		s4.volume											= 0.3f;
		s4.pitch											= 0.8f;
		s4.clip												= Resources.Load("sound/s1") as AudioClip;
		zSounds.Add( s4 );

		s5													= gameObject.AddComponent<AudioSource>();
		s5.rolloffMode										= AudioRolloffMode.Linear;
		s5.loop												= false;
		s5.volume											= 0.3f;
		s5.pitch											= 0.8f;
		s5.clip												= Resources.Load("sound/s1") as AudioClip;
		zSounds.Add( s5 );

		s6													= gameObject.AddComponent<AudioSource>();
		s6.rolloffMode										= AudioRolloffMode.Linear;
		s6.loop												= false;
		s6.volume											= 0.3f;
		s6.pitch											= 0.8f;
		s6.clip												= Resources.Load("sound/s1") as AudioClip;
		zSounds.Add( s6 );

		s7													= gameObject.AddComponent<AudioSource>();
		s7.rolloffMode										= AudioRolloffMode.Linear;
		s7.loop												= false;
		s7.volume											= 0.3f;
		s7.pitch											= 0.8f;
		s7.clip												= Resources.Load("sound/s1") as AudioClip;
		zSounds.Add( s7 );

		s8													= gameObject.AddComponent<AudioSource>();
		s8.rolloffMode										= AudioRolloffMode.Linear;
		s8.loop												= false;
		s8.volume											= 0.3f;
		s8.pitch											= 0.8f;
		s8.clip												= Resources.Load("sound/s1") as AudioClip;
		zSounds.Add( s8 );

		s9													= gameObject.AddComponent<AudioSource>();
		s9.rolloffMode										= AudioRolloffMode.Linear;
		s9.loop												= false;
		s9.volume											= 0.3f;
		s9.pitch											= 0.8f;
		s9.clip												= Resources.Load("sound/s1") as AudioClip;
		zSounds.Add( s9 );

		s10													= gameObject.AddComponent<AudioSource>();
		s10.rolloffMode										= AudioRolloffMode.Linear;
		s10.loop											= false;
		s10.volume											= 0.3f;
		s10.pitch											= 0.8f;
		s10.clip											= Resources.Load("sound/s1") as AudioClip;
		zSounds.Add( s10 );

		// Played only by PlaySound2 and stopped by StopAllSounds, at pitch 0.6 rather than the
		// pool's 0.8.
		f1													= gameObject.AddComponent<AudioSource>();
		f1.rolloffMode										= AudioRolloffMode.Linear;
		f1.loop												= false;
		f1.volume											= 0.3f;
		f1.pitch											= 0.6f;
		f1.clip												= Resources.Load("sound/s2") as AudioClip;
	}
	
	void Start() {
		// Makes sure nothing is playing and the cursor is at 0 when the object starts.
		StopAllSounds();
	}

	//---------------------------------------------------------------
	public void PlaySound1() {
		// Unity's object truth test skips a null or destroyed source, but the cursor still
		// advances.
		if( zSounds[soundIndex] ) {
			zSounds[soundIndex].Play();
		}

		soundIndex++;

		// With ten sources, the call that plays index 9 sets the cursor back to 0, so the eleventh
		// call restarts the first source.
		if( soundIndex >= zSounds.Count ) {
			soundIndex = 0;
		}
	}

	//---------------------------------------------------------------
	public void PlaySound2() {
		if( f1 ) {
			f1.Play();
		}
	}

	//---------------------------------------------------------------
	public void StopAllSounds() {
		// Rewinds the pool so the next PlaySound1 uses the first source.
		soundIndex						= 0;

		int length						= zSounds.Count;
		for( int i=0; i<length; ++i ) {
			if( zSounds[i] ) {
				zSounds[i].Stop();
			}
		}

		if( f1 ) {
			f1.Stop();
		}
	}
}
