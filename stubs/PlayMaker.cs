// Stand-in for PlayMaker's state machine component: it keeps the events it was sent, in order, for the
// host to show, and its variables, each made when first asked for. No state graph is run.
using System.Collections.Generic;
using UnityEngine;

public class PlayMakerFSM : MonoBehaviour
{
	List<string>							sent;
	FsmVariables							variables;

	/// <summary>
	/// Made on first use, so a copy of a prefab gets lists of its own.
	/// </summary>
	public List<string> events {
		get { return sent ?? ( sent = new List<string>() ); }
	}

	public FsmVariables FsmVariables {
		get { return variables ?? ( variables = new FsmVariables() ); }
	}

	public void SendEvent( string fsmEvent ) {
		events.Add( fsmEvent );
	}
}

public class FsmVariables
{
	Dictionary<string, FsmInt>				ints						= new Dictionary<string, FsmInt>();
	Dictionary<string, FsmVector3>			vectors						= new Dictionary<string, FsmVector3>();

	public FsmInt GetFsmInt( string name ) {
		return Get( ints, name );
	}

	public FsmVector3 GetFsmVector3( string name ) {
		return Get( vectors, name );
	}

	static T Get<T>( Dictionary<string, T> all, string name ) where T : new() {
		if( !all.TryGetValue( name, out T v ) ) {
			all[name]								= v = new T();
		}
		return v;
	}
}

public class FsmInt
{
	public int								Value;
}

public class FsmVector3
{
	public Vector3							Value;
}
