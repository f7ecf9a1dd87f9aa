/*
 * Caches the PlayMakerFSM found on startcontrolobj in Start, and on click sends it gotoNextDialog;
 * if the object is unset or has no such component, clicks do nothing.
 */
using UnityEngine;

public class Control_BtnStart : MonoBehaviour {
	public GameObject				startcontrolobj;

	PlayMakerFSM					fsm;

	//---------------------------------------------------------------
	// LIFE CYCLE
	//---------------------------------------------------------------
	void Start() {
		if( startcontrolobj != null ) {
			fsm						= startcontrolobj.GetComponent<PlayMakerFSM>();
		}
	}

	//---------------------------------------------------------------
	void OnClick() {

		if( fsm != null ) {
			fsm.SendEvent( "gotoNextDialog" );
		}
	}
}
