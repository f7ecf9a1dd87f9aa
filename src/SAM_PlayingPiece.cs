/*
 * Wraps a piece GameObject together with its type and its SAM_GameElement script, and exposes the
 * piece's point value, motion and selection.
 */
using UnityEngine;

public class SAM_PlayingPiece {
	
	internal bool Active;
	internal SAM_ElementType Type;
	private bool selected;
	private GameObject piece;
	private SAM_GameElement ps;
	
	public SAM_PlayingPiece(GameObject obj, SAM_ElementType pieceType){
		// Assigning Piece fills ps, which the next line writes through.
		Piece = obj;
		Type = pieceType;
		ps.elementType = pieceType;
	}
	
	public int Value {
		get { return ps.data.Points; }
	}

	public GameObject Piece {
		get {return piece;}
		set { 
			piece = value;

			// A null value leaves the previous ps in place.
			if(piece != null){
				ps = piece.GetComponent<SAM_GameElement>();
			}
		}
	}

	internal bool Moving {
		get {
			if(ps != null){
				return ps.Moving;
			} 
			// else:
				return false;
		}
	}
	
	public SAM_GameElement pieceScript { get { return ps; } }
	
	internal bool Selected {
		get {
			return selected;
		}
		set {
			if(piece != null){
				// A moving piece cannot become selected: any set made while it moves forces
				// deselection.
				if(ps.Moving){
					selected = false;
					ps.DeSelect();
				} else {
					selected = value;
					if (value) {
						ps.Select();
					}
					else {
						ps.DeSelect();
					}
				}
			}
		}
	}
}
