/*
 * Controls one piece's look and motion. Select and DeSelect set the child UISprite's sprite name
 * from data. MoveTo tweens the object to a stored grid position over one second with iTween. It
 * keeps Moving true until the tween's completion callback, NotMovingNow, clears it.
 */
using UnityEngine;

public class SAM_GameElement : MonoBehaviour {
	public SAM_ElementType elementType;
	public ElementData data;

	[HideInInspector]
	public bool Moving = false;

	private UISprite mySprite;
	private Transform myTransform;

	private Vector3 destination;

	public void Select(){
		// Runs Start itself when called before Unity has, so that the sprite lookup exists.
		if(mySprite == null){
			Start ();
		}
		if(mySprite != null){
			mySprite.spriteName = data.SelectedMaterial;
		}
	}

	public void DeSelect(){
		if(mySprite == null){
			Start ();
		}
		if(mySprite != null){
			mySprite.spriteName = data.NormalMaterial;
		}
	}

	public Bounds GetBounds(){
		if(mySprite ==  null){
			Start();
		}
		// Dummy Bounds to keep the game running
		return new Bounds(Vector3.one, Vector3.one);
	}

	public void MoveTo(int x, int y){
		Moving = true;
		// This overload keeps the current z, while the other overload takes z as an argument.
		destination = new Vector3( SAM_GridPositions.GetVector(x,y).x , SAM_GridPositions.GetVector(x,y).y ,myTransform.position.z);
		iTween.MoveTo(this.gameObject,iTween.Hash("position", destination, "time", 1f, "oncomplete","NotMovingNow","oncompletetarget", this.gameObject));
	}

	public void MoveTo(int x, int y, float z){
		Moving = true;
		destination = new Vector3( SAM_GridPositions.GetVector(x,y).x , SAM_GridPositions.GetVector(x,y).y, z);
		iTween.MoveTo(this.gameObject,iTween.Hash("position", destination, "time", 1f, "oncomplete","NotMovingNow","oncompletetarget", this.gameObject));
	}

	public void NotMovingNow(){
		Moving = false;
	}

	private void Start(){
		myTransform = this.gameObject.transform;
		mySprite = this.gameObject.GetComponentInChildren<UISprite>();
	}
}
