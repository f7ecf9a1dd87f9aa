/*
 * Stores a world position for each grid cell. The table is sized from SwipeAndMatch.Columns and
 * Rows when the class is first used, and again on each Init call, which also zeroes every entry.
 */
using UnityEngine;

public static class SAM_GridPositions  {
	private static Vector2[,] positions;

	static SAM_GridPositions(){
		initAll();
	}

	public static Vector2 GetVector(int x, int y){
		return positions[x,y];
	}

	public static void Init(){
		initAll();
	}

	public static GridPoint GetGridPosition(Vector2 worldCoords){
		GridPoint ret = new GridPoint();

		ret.x = -1;
		ret.y = -1;

		// Scans row by row and returns the first cell that is nonzero in gridDescriptor and whose
		// position lies within halfStep of the given point.
		for (int j = 0; j < SwipeAndMatch.Rows; ++j){
			for (int i = 0; i < SwipeAndMatch.Columns; ++i) {
				if (SwipeAndMatch.gridDescriptor[i,j] != 0 && 
					Mathf.Abs(Vector2.Distance(worldCoords , positions[i , j])) <= SwipeAndMatch.halfStep) {
					ret.x = i;
					ret.y = j;
					
					return ret;
				}
			}
		}

		// Not found. The Coords x,y will be -1, so this is NOK.
		return ret;
	}

	public static void SetPosition(int x , int y , float xp, float yp){
		positions[x,y] = new Vector2(xp,yp);
	}
	
	private static void initAll(){
		positions = new Vector2[SwipeAndMatch.Columns , SwipeAndMatch.Rows];
		for (int j = 0; j < SwipeAndMatch.Rows; ++j){
			for (int i = 0; i < SwipeAndMatch.Columns; ++i) {
				positions[i , j] = new Vector2(0,0);
			}
		}
	}
}
