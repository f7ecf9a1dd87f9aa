// Stand-in for the iTween tweening library: MoveTo with "position", "time", "oncomplete" and
// "oncompletetarget" moves the object in a straight line over that many seconds of frames, then sends
// the oncomplete message. A new MoveTo on the same object replaces the running one.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Hashtable								args;
	Vector3									from;
	float									elapsed;

	public static Hashtable Hash( params object[] args ) {
		Hashtable table								= new Hashtable();
		for( int i=0; i+1<args.Length; i+=2 ) {
			table[args[i]]							= args[i + 1];
		}
		return table;
	}

	public static void MoveTo( GameObject target, Hashtable args ) {
		iTween tween								= target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
		tween.args									= args;
		tween.from									= target.transform.position;
		tween.elapsed								= 0f;
	}

	void Update() {
		if( args == null ) {
			return;
		}
		elapsed										+= Time.deltaTime;
		float t										= Math.Min( 1f, elapsed / Math.Max( 1e-6f, Convert.ToSingle( args["time"] ) ) );
		transform.position							= Vector3.Lerp( from, (Vector3)args["position"], t );
		if( t < 1f ) {
			return;
		}
		Hashtable done								= args;
		args										= null;
		if( done["oncomplete"] != null ) {
			( (GameObject)( done["oncompletetarget"] ?? gameObject ) ).SendMessage( (string)done["oncomplete"] );
		}
	}
}
