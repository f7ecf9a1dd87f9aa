/*
 * Spawns visual effect prefabs from one persistent instance that other code reaches through
 * Instance(). SpawnEffect takes an integer effect code and matches it against EffectType. It then
 * instantiates the assigned prefab at the given position with no rotation and puts it on the
 * commonui2d layer.
 */
using UnityEngine;

public class EffectManager : MonoBehaviour {
	public enum EffectType {
		explosion1 = 0,
		explosion2,
		end1
	}
	
	static EffectManager					g_Instance;
	public GameObject						oEndEffect1;
	public GameObject						oExplosionEffect1;
	public GameObject						oExplosionEffect2;

	//---------------------------------------------------------------
	// PUBLIC FUNCTION
	//---------------------------------------------------------------
	public static EffectManager Instance() {
		return g_Instance;
	}

	//---------------------------------------------------------------
	// LIFE CYCLE
	//---------------------------------------------------------------
	void Awake() {
		DontDestroyOnLoad( this );
		
		g_Instance										= this;
	}

	//---------------------------------------------------------------
	public void SpawnEffect( int nType, Vector3 vPos ) {
		GameObject go							= null;

		// Codes 0, 1 and 2 map to explosion1, explosion2 and end1; any other value matches no case
		// and spawns nothing.
		switch( (EffectType)nType ) {
		case EffectType.explosion1:
			go									= Instantiate( oExplosionEffect1, vPos, Quaternion.identity ) as GameObject;
			// This sets the layer of the new root object only, so its children keep the prefab's
			// layers.
			go.layer							= LayerMask.NameToLayer( "commonui2d" );
			break;

		case EffectType.explosion2:
			go									= Instantiate( oExplosionEffect2, vPos, Quaternion.identity ) as GameObject;
			go.layer							= LayerMask.NameToLayer( "commonui2d" );
			break;

		case EffectType.end1:
			go									= Instantiate( oEndEffect1, vPos, Quaternion.identity ) as GameObject;
			go.layer							= LayerMask.NameToLayer( "commonui2d" );
			break;
		}
	}
}
