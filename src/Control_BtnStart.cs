using UnityEngine;

public class Control_BtnStart : MonoBehaviour {
	public GameObject				startcontrolobj;

	PlayMakerFSM					script1;

	//---------------------------------------------------------------
	// LIFE CYCLE
	//---------------------------------------------------------------
	void Start() {
		// Without an assigned object, clicks do nothing.
		if( startcontrolobj != null ) {
			script1					= startcontrolobj.GetComponent<PlayMakerFSM>();
		}
	}

	//---------------------------------------------------------------
	void OnClick() {

		// The event name must match a transition in that state machine.
		if( script1 != null ) {
			script1.SendEvent( "gotoNextDialog" );
		}
	}
}
