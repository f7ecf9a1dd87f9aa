/*
 * Mutable grid coordinate compared by value, so == and Equals match points with equal x and y.
 */
using UnityEngine;

public class GridPoint {
	public int												x;
	public int												y;

	public override bool Equals(object obj){
		GridPoint item = (GridPoint) obj;
		if (this == item) {
			return true;
		} else {
			return false;
		}
	}
	
	public override int GetHashCode(){
		// Equal points, compared by value, give equal hashes.
		return x ^ (y << 16);
	}
	
	public static bool operator == (GridPoint p1, GridPoint p2){
		return (p1.x == p2.x && p1.y == p2.y);
	}
	public static bool operator != (GridPoint p1, GridPoint p2){
		return (p1.x != p2.x || p1.y != p2.y);
	}
	
	/// <summary>
	/// Gives the signed offset along a shared column or row, e.g. (2,5)-(2,3) is 2; points that
	/// share neither give 100.
	/// </summary>
	public static int operator - (GridPoint p1, GridPoint p2){
		if(p1.x == p2.x){
			return (p1.y - p2.y);
		} else if (p1.y == p2.y){
			return (p1.x - p2.x);
		}
		
		return 100;
	}
}
