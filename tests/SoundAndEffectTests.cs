/*
 * Checks the audio and effect managers that exist after boot. Sound one plays on the first ten
 * sources; in the test, a stopped first source is the one chosen next, also after all sounds stop.
 * Sound two plays on the eleventh source at pitch 0.6. Effects 0 to 2 spawn three differently
 * named clones on layer 8 at the given point, and effect 3 spawns nothing.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SoundAndEffectTests
{
	[Fact]
	public void SoundOnePlaysOnTenSourcesInTurnAndSoundTwoOnItsOwn() {
		Play.Boot();
		AudioManager audio							= AudioManager.Instance();
		AudioSource[] sources						= Host.Live<AudioSource>().ToArray();
		for( int i=0; i<10; i++ ) {
			audio.PlaySound1();
		}
		Assert.All( sources.Take( 10 ), s => Assert.True( s.isPlaying && s.clip.name == "s1" ) );
		sources[0].Stop();
		audio.PlaySound1();
		Assert.True( sources[0].isPlaying );

		audio.PlaySound2();
		Assert.True( sources[10].isPlaying );
		Assert.Equal( ( "s2", 0.6f ), ( sources[10].clip.name, sources[10].pitch ) );

		audio.StopAllSounds();
		Assert.DoesNotContain( sources, s => s.isPlaying );
		audio.PlaySound1();
		Assert.Equal( new[] { true, false }, new[] { sources[0].isPlaying, sources[1].isPlaying } );
	}

	[Fact]
	public void EffectsZeroToTwoSpawnOnTheUiLayerAndOthersNothing() {
		Play.Boot();
		Vector3 at									= new Vector3( 1f, 2f, 3f );
		for( int i=0; i<4; i++ ) {
			EffectManager.Instance().SpawnEffect( i, at );
		}
		Transform[] spawned							= Host.Live<Transform>().Where( t => t.gameObject.name.EndsWith( "(Clone)" ) ).ToArray();
		Assert.Equal( new[] { "explosion1(Clone)", "explosion2(Clone)", "end1(Clone)" }, spawned.Select( t => t.gameObject.name ) );
		Assert.All( spawned, t => Assert.Equal( ( 8, at ), ( t.gameObject.layer, t.position ) ) );
	}
}
