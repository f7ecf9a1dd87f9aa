/*
 * Serializable per-piece settings: normal and selected sprite names, and a point value defaulting
 * to 10.
 */
using UnityEngine;

[System.Serializable]
public class ElementData {
	public string NormalMaterial;
	public string SelectedMaterial;
	public int Points = 10;
}
