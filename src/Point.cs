/*
 * Mutable pair of integer coordinates that keeps default reference equality.
 */
using UnityEngine;

public class Point {
	public int			x;
	public int			y;
}
