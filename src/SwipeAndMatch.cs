/*
 * Runs a timed tile-chaining puzzle in a Unity scene. One enabled instance builds a Columns by
 * Rows board of pooled tiles sized to the screen, and static members expose its settings,
 * delegates and timer to other scripts. Each frame, Update advances the timer and follows one
 * finger: a touch that begins on a "tile"-tagged collider starts a chain, moves add more tiles,
 * and lifting the finger hands the chain to CheckNow. CheckNow either runs the built-in rule,
 * which removes chains of three or more, scores them, drops the tiles above into the gaps and
 * refills empty cells, or calls the delegate set through CheckMoveMethod. PlayingPieces and
 * gridDescriptor are indexed [x, y], with y growing downward, and must stay in step: 1 marks a
 * filled cell and 0 an empty one.
 */
using System;
using System.Collections.Generic;

using UnityEngine;


public class SwipeAndMatch : MonoBehaviour
{
	const string STR_Not_Instanced = "The Swipe And Match script is not in the scene!";
	
	UpdateAdvancedGUIDelegate updateAdvancedGUIMethod;
	OnGUIDelegate onGUIMethod;
	TimedOutDelegate timedOutMethod;
	CheckBonusDelegate checkBonusMethod;
	CheckMoveDelegate checkMoveMethod;
	
	/// <summary>
	/// Board size is static and shared. InitLevel(columns, rows, ...) overwrites it, while
	/// InitLevel() rebuilds with whatever values are already set.
	/// </summary>
	public static int Rows = 8;
	public static int Columns = 8;
	/// <summary>
	/// Multiplied by 60 against a timer counted in seconds, so the default of 10 allows 600
	/// seconds.
	/// </summary>
	public static float LevelTime = 10f;
	public static int TotalDestroyedPieces;
	public static int CurrentScore;
	
	/// <summary>
	/// 1 means the cell holds a piece and 0 means it is free. Sliding and refilling read this
	/// array, not only PlayingPieces.
	/// </summary>
	public static int[,] gridDescriptor;
	/// <summary>
	/// Half a cell's width in world units, recomputed by every initLevel call.
	/// </summary>
	public static float halfStep;
	
	public static SAM_PlayingPiece[,] PlayingPieces;
	public static bool TimeOut;
	
	/// <summary>
	/// Every static member below forwards to the enabled instance. With none enabled, it logs
	/// STR_Not_Instanced; a getter then returns a fallback (0, null, NaN or Match_3_or_more_Tiles)
	/// and a setter changes nothing.
	/// </summary>
	public static float ElapsedGameTime
	{
		get
		{
			if( instance != null )
			{
				return instance.gameTimer;
			}
			Debug.LogError (STR_Not_Instanced);
			return 0f;
		}
	}
	
	public static CheckMoveDelegate CheckMoveMethod
	{
		get
		{
			if( instance != null )
			{
				return instance.checkMoveMethod;
			}
			Debug.LogError (STR_Not_Instanced);
			return null;
		}
		set
		{
			if( instance != null )
			{
				instance.checkMoveMethod = value;
			}
			else
			{
				Debug.LogError (STR_Not_Instanced);
			}
		}
	}

	public static CheckBonusDelegate CheckBonusMethod
	{
		get
		{
			if( instance != null )
			{
				return instance.checkBonusMethod;
			}
			Debug.LogError (STR_Not_Instanced);
			return null;
		}
		set
		{
			if( instance != null )
			{
				instance.checkBonusMethod = value;
			}
			else
			{
				Debug.LogError( STR_Not_Instanced );
			}
		}
	}

	public static TimedOutDelegate TimedOutMethod
	{
		get
		{
			if( instance != null )
			{
				return instance.timedOutMethod;
			}
			Debug.LogError (STR_Not_Instanced);
			return null;
		}
		set
		{
			if( instance != null )
			{
				instance.timedOutMethod = value;
			}
			else
			{
				Debug.LogError (STR_Not_Instanced);
			}
		}
	}
	
	public static OnGUIDelegate OnGUIMethod
	{
		get
		{
			if( instance != null )
			{
				return instance.onGUIMethod;
			}
			Debug.LogError (STR_Not_Instanced);
			return null;
		}
		set
		{
			if( instance != null )
			{
				instance.onGUIMethod = value;
			}
			else
			{
				Debug.LogError (STR_Not_Instanced);
			}
		}
	}
	
	public static UpdateAdvancedGUIDelegate UpdateAdvancedGUIMethod
	{
		get
		{
			if( instance != null )
			{
				return instance.updateAdvancedGUIMethod;
			}
			Debug.LogError (STR_Not_Instanced);
			return null;
		}
		set
		{
			if( instance != null )
			{
				instance.updateAdvancedGUIMethod = value;
			}
			else
			{
				Debug.LogError (STR_Not_Instanced);
			}
		}
	}
	
	/// <summary>
	/// Runs from 1 at level start down to 0 at timeout. NaN lets callers tell a missing instance
	/// apart from a real value.
	/// </summary>
	public static float RemainingTimeScaled
	{
		get
		{
			if( instance != null )
			{
				return instance.remainingTimeScaled;
			}
			Debug.LogError (STR_Not_Instanced);
			return float.NaN;
		}
	}
	
	public static BehaviourType BehaviourToUse
	{
		get
		{
			if( instance != null )
			{
				return instance.behaviourToUse;
			}
			Debug.LogError (STR_Not_Instanced);
			return BehaviourType.Match_3_or_more_Tiles;
		}
		set
		{
			if( instance != null )
			{
				instance.behaviourToUse = value;
			}
			else
			{
				Debug.LogError( STR_Not_Instanced );
			}
		}
	}
	
	public static void InitLevel()
	{
		if( instance != null )
		{
			instance.initLevel();
		}
		else
		{
			Debug.LogError (STR_Not_Instanced);
		}
	}
	
	public static void InitLevel( int columns, int rows )
	{
		InitLevel( columns, rows, 0 );
	}
	
	public static void InitLevel( int columns, int rows, int maxPiecesInPlay )
	{
		if( instance == null )
		{
			Debug.LogError (STR_Not_Instanced);
			return;
		}
		
		Rows = rows;
		Columns = columns;
		
		// A non-positive count picks one less than the longer board side, so 6 by 6 gives 5.
		// GetPiecesToUse then needs elementData to hold at least that many entries.
		if( maxPiecesInPlay < 1 )
		{
			instance.maxPieces = Mathf.Max( rows, columns ) - 1;
		}
		else
		{
			instance.maxPieces = maxPiecesInPlay;
		}
		instance.initLevel();
	}
	
	static SwipeAndMatch instance;
	
	static Vector3 left;
	static Vector3 top;
	static Vector3 right;
	static Vector3 bottom;
	
	static Touch touch;
	
	public bool matchSameType = true;
	public BehaviourType behaviourToUse;
	public GameObject elementPrefab;
	public GameObject elementParent;
	
	public GameObject popscorePrefab;
	
	public int maxPieces = 7;
	public float elementsPadding = 0.05f;
	public bool centreOnX = true;
	public float topOffset = 0.05f;
	public float sideOffset = 0.05f;
	
	public AudioClip SlidePieceSound;
	
	public bool useMyMarkers;
	public Transform topLeftMarker;
	public Transform topRightMarker;
		
	public ElementData[] elementData;
	List<int> piecesToUse = new List<int>();

	[HideInInspector]
	public float gameTimer;
	
	Vector3 generalScale;
	Vector3 startPosition;
	Vector3 startPositionGrid;

	float step;
	float topOffsetPx;
	float sideOffsetPx;
	
	
	/////////////////////////////////////////////////////////////////////
	float zAxis;					// カメラから見た場合のz軸(各Stageによって異なるので、変数化)
	/////////////////////////////////////////////////////////////////////
	
	bool gotFinger;
	/// <summary>
	/// Holds a Touch.fingerId while gotFinger is true, and -1 otherwise.
	/// </summary>
	int fingerIndex = -1;
	
	RaycastHit hit = new RaycastHit();
	
	SAM_ElementType currentType;
	
	Vector3 lastMousePosition = Vector3.zero;
	
	List<GameObject> currentSelections = new List<GameObject>();
	
	PoolingSystem<GameObject> elementsPool;
	
	float remainingTimeScaled;
	
	/// <summary>
	/// Cleared by initLevel so the tile scale is measured again from the first piece placed in each
	/// new level.
	/// </summary>
	bool GotScale;
	
	
	/// <summary>
	/// The first instance to be enabled serves the static members. A later one removes only its own
	/// component, not its GameObject.
	/// </summary>
	void OnEnable()
	{
		if( instance == null )
		{
			instance = this;
		}
		else
		{
			Debug.LogError ("Only one instance of SwipeAndMatch is allowed!");
			DestroyImmediate( this );
		}
	}
	
	void OnDisable()
	{
		// After the serving instance goes, every static accessor logs STR_Not_Instanced and
		// returns its fallback value.
		if( instance == this )
		{
			instance = null;
		}
	}
	
    // Use this for initialization
	void Start() {
		// The pool is sized from the static Rows and Columns as they stand at Start, which is 64
		// with the defaults, before InitLevel switches the board to 6 by 6.
		elementsPool = new PoolingSystem<GameObject>( elementPrefab, Rows*Columns, elementParent );
		InitLevel( 6, 6, 0 );

	}


    
	// Update is called once per frame
	void Update () {
		
		// Runs before the pause check, so this delegate still runs while Time.timeScale is 0.
		if( updateAdvancedGUIMethod != null ){
			updateAdvancedGUIMethod();
		}
		
		if( Time.timeScale == 0f ){
			return;
		}
		
		// Timer
		gameTimer += Time.deltaTime;
		// With LevelTime 10, after 150 seconds this gives (600 - 150) / 600 = 0.75.
		remainingTimeScaled = (LevelTime*60f - gameTimer) / (LevelTime*60f);
		
		// gameTimer keeps growing, so every later frame takes this branch again and calls
		// timedOutMethod again, until initLevel resets the timer.
		if( remainingTimeScaled <= 0f ){
			TimeOut = true;
			if( timedOutMethod != null ){
				timedOutMethod();
			}
			
			return;
		}
		
		if ( Input.touchCount>0 ) {

			// Only a touch in its Began phase that lands on a "tile" collider within 200 units can
			// start a chain. The first such touch wins.
			if( gotFinger ==false ){
				for( int i=0; i<Input.touchCount; i++ )
				{

					// Stops the loop if the touches array is shorter than touchCount.
					if( i >= Input.touches.Length )
					{
						break;
					}

					touch = Input.touches[i];
					
					if( touch.phase == TouchPhase.Began ){

						/////////////////////////////////////////////////////////////////////
						//マルチタッチ時のRay(光線)の発射
						//ScreenPointToRay: スクリーン座標系からレイを生成する。
						/////////////////////////////////////////////////////////////////////
						 
						Ray touchRay = Camera.mainCamera.ScreenPointToRay( touch.position );
						
						if( Physics.Raycast (touchRay, out hit, 200)
						   && hit.collider.gameObject.CompareTag("tile") ){
							fingerIndex = touch.fingerId;
							gotFinger = true;
							CheckOnMove( hit.collider.gameObject, true );
							break;
						}
					}
				}
			}
			else
			{
				// fingerIndex holds the tracked finger's id, not its place among the touches.
				for( int i=0; i<Input.touchCount; i++ )
				{
					// If the tracked finger is not found, touch keeps the value from an earlier
					// frame.
					if( Input.touches[i].fingerId == fingerIndex )
					{
						touch = Input.touches[i];
					}
				}
				
				// Lifting or cancelling the tracked finger ends the chain and resolves it in
				// CheckNow.
				if( touch.phase == TouchPhase.Ended ||
				   touch.phase == TouchPhase.Canceled ){
					fingerIndex = -1;
					gotFinger = false;
					CheckNow();
				}
				else if( touch.phase == TouchPhase.Moved )
				{
					Ray touchRay = Camera.mainCamera.ScreenPointToRay( touch.position );
					
					if( Physics.Raycast( touchRay, out hit, 200 )
					   && hit.collider.gameObject.CompareTag("tile") ){
						CheckOnMove( hit.collider.gameObject, false );
					}
				}
			}
		}
	
		
	}
	
	void OnGUI(){
		if( onGUIMethod != null ){
			onGUIMethod();
		}
	}
	
	void initLevel(){

		Camera.mainCamera.orthographic = true;
		// Integer division sets the view to one world unit per screen pixel. This is why pixel
		// offsets such as sideOffsetPx can be mixed with world positions below.
		Camera.mainCamera.orthographicSize = (Screen.height/2);
		zAxis = -Camera.mainCamera.transform.position.z;
		float maxSize = Mathf.Max( Columns, Rows );
		topOffsetPx = Screen.height * topOffset;
		sideOffsetPx = Screen.width * sideOffset;
		
		if( useMyMarkers ){
			if( topLeftMarker == null || topRightMarker == null ){
				useMyMarkers = false;
			}
		} 
		
		if( !useMyMarkers ){
			left = Camera.main.ScreenToWorldPoint (new Vector3(sideOffsetPx, Screen.height - topOffsetPx, zAxis));
			// Using the shorter screen side keeps the board square and within the screen in
			// portrait.
			right = Camera.main.ScreenToWorldPoint (new Vector3(Mathf.Min(Screen.width, Screen.height) - sideOffsetPx, Screen.height - topOffsetPx, zAxis));
		}
		else{
			left = topLeftMarker.position;
			right = topRightMarker.position;
			zAxis = left.z;
		}
		
		// For a 640 by 960 screen with the camera at x 0 and sideOffset 0.05, left.x is -288 and
		// right.x is 288. On a 6 by 6 board step is then 576 / 6 = 96 and halfStep is 48.
		step = (Mathf.Abs( left.x) + Mathf.Abs( right.x ) ) / maxSize;
		halfStep = step/2.0f;
		
		// Cell (0,0) is centred half a step in from the top-left corner, one unit nearer the
		// camera than zAxis.
		startPosition = new Vector3( -Mathf.Abs(left.x) + halfStep, left.y - halfStep, zAxis-1f);
		startPositionGrid = new Vector3( -Mathf.Abs(left.x), left.y, zAxis + 5);
		
		if ( centreOnX && !useMyMarkers ) {
			Vector3 mRight = Camera.main.ScreenToWorldPoint (new Vector3(Screen.width, 0f, Camera.main.transform.position.z));
			// Adds half the spare screen width minus the side offset. In the 640-wide example this
			// is (640 - 576) / 2 - 32 = 0.
			startPosition.x += Mathf.Abs(Mathf.Abs( mRight.x * 2) - (step * Columns)) / 2 - sideOffsetPx;
			startPositionGrid.x += Mathf.Abs(Mathf.Abs( mRight.x * 2) - (step * Columns)) / 2 - sideOffsetPx;
		}
				
		// Pieces from the previous level are destroyed outright rather than returned to the pool.
		if( PlayingPieces != null )
		{
			foreach( SAM_PlayingPiece piece in PlayingPieces )
			{
				if( piece != null && piece.Piece != null )
				{
					DestroyImmediate( piece.Piece );
				}
			}
		}
		
		// Arrays are reallocated so a changed board size takes effect. The loop below then marks
		// every cell empty for NewPieces to fill.
		PlayingPieces = new SAM_PlayingPiece[Columns, Rows];
		gridDescriptor = new int[Columns, Rows];
		
		for( int j=0; j<Rows; j++ ){
			for( int i=0; i<Columns; i++ ){
				gridDescriptor[i,j] = 0;
			}
		}
		
		SAM_GridPositions.Init();
		
		currentSelections.Clear();
		
		TimeOut = false;
		GotScale = false;
		
		gameTimer = 0f;
		CurrentScore = 0;
		
		
		GetPiecesToUse();
		NewPieces();
		
	}
	
	void CheckOnMove( GameObject obj, bool firstTouch ){
	
		// A tile already in the chain is ignored, so moving back over it neither adds it twice nor
		// ends the chain.
		if( currentSelections.Contains( obj ) ){
			return;
		}
		
		SAM_GameElement elem = obj.GetComponent<SAM_GameElement>();
		
		if( elem == null ){
			Debug.LogError( "The game piece nust have SAM_GameElement script" );
			return;
		}
		
		Vector3 pos = obj.transform.position;
		pos.z = pos.z-2;
		
		if( firstTouch ){
			currentType = elem.elementType;
			currentSelections.Add( obj );
			elem.Select();
			
			AudioManager.Instance().PlaySound1();
		}
		else
		{
		
			// When only one type may chain, a tile of a different type resolves the chain gathered
			// so far. gotFinger is cleared, so a new touch must begin before another chain starts.
			if( matchSameType && currentType != elem.elementType ){
				CheckNow();
				return;
			}

			currentSelections.Add( obj );
			elem.Select();

			AudioManager.Instance().PlaySound1();
			
		}
	}
	
	
	void CheckNow()
	{
		lastMousePosition = Vector3.zero;
		gotFinger = false;
		
		// Tiles are deselected before the behaviour runs. The list is cleared only afterwards,
		// because both behaviours read it.
		for( int i=0;i<currentSelections.Count; i++ ){
				
			currentSelections[i].GetComponent<SAM_GameElement>().DeSelect();
		}
		
		switch( behaviourToUse )
		{
		case BehaviourType.Match_3_or_more_Tiles:
			Match3OrMoreBehaviour();
			break;
		default:
			
			if( checkMoveMethod != null )
			{
				checkMoveMethod();
			}
			else
			{
				Debug.LogError( "Missing Check Move behaviour!" );
			}
			
			break;
		}
		currentSelections.Clear();
	}
	
	void Match3OrMoreBehaviour()
	{
		// Reset on every resolve, so a chain of two or fewer leaves it at 0.
		TotalDestroyedPieces = 0;
		if( currentSelections.Count > 2 )
		{

			int chainScore=0;
			for( int i=0; i<currentSelections.Count; i++ )
			{
				GridPoint gp = SAM_GridPositions.GetGridPosition( currentSelections[i].transform.position );
				// A negative x means the tile's position maps to no grid cell, so it is neither
				// scored nor removed.
				if( gp.x >= 0  )
				{
					gridDescriptor[gp.x, gp.y] = 0;
					// Three tiles worth 10 points each add 30 to CurrentScore. The popup on the
					// third tile then shows 30, drawn 14 units above it.
					CurrentScore += PlayingPieces[gp.x,gp.y].pieceScript.data.Points;
					chainScore += PlayingPieces[gp.x,gp.y].pieceScript.data.Points;
					
					// Only the last tile in the chain shows a popup, and it carries the running
					// total chainScore for the whole chain.
					if (i==currentSelections.Count-1) {
						GameObject popscore = Instantiate (popscorePrefab, PlayingPieces [gp.x, gp.y].Piece.transform.position, Quaternion.identity) as GameObject;
					
						PlayMakerFSM popscoreFSM = popscore.GetComponent<PlayMakerFSM>();
					
						if(popscoreFSM != null){
							Vector3 temp = Vector3.zero;
							temp.x = PlayingPieces [gp.x, gp.y].Piece.transform.position.x;
							temp.y = PlayingPieces [gp.x, gp.y].Piece.transform.position.y+14.0f;
							temp.z = PlayingPieces [gp.x, gp.y].Piece.transform.position.z;

							popscoreFSM.FsmVariables.GetFsmVector3("vPopScoreMove").Value = temp;	//ポップスコアの表示位置
						}
						Control_PopScore popscoreControl = popscore.GetComponent<Control_PopScore>();
						if( popscoreControl != null ){
							popscoreControl.setScore1 (chainScore);	//ポップスコアのスコアの表示内容
						}
					}
					
					// Both the cell and its piece reference are cleared before the object goes
					// back to the pool, so sliding treats the cell as free.
					PlayingPieces[gp.x, gp.y].Piece = null;
					PlayingPieces[gp.x, gp.y] = null;
					
					elementsPool.ReleaseElement( currentSelections[i], true );
					
					TotalDestroyedPieces ++;
				}
			}
			
			AudioManager.Instance().PlaySound2();
			
			// Every column is compacted from its bottom row before the bonus check and the refill
			// run.
			for( int x=Columns - 1; x>=0; x-- )
			{
				SlideDown( x, Rows - 1 );
			}
			
			if( checkBonusMethod != null )
			{
				checkBonusMethod();
			}
			
			NewPieces();
		}
	}
	
	void SetGeneralScale( SAM_PlayingPiece piece )
	{
		float s = 1f;
		float maxSize = Mathf.Max( Columns, Rows );
		// maxSize cancels out, leaving step / (width + 2 * padding). A tile 80 units wide with
		// padding 0.05 in a 96-unit step is scaled by about 1.1985.
		s = (step*maxSize) / ( ( piece.pieceScript.GetBounds().size.x + (2*elementsPadding) ) * maxSize );
		generalScale = new Vector3( s, s, 1 );
		GotScale = true;
	}
	
	void NewPieces(){
		for( int y=0; y<Rows; y++ ){
			for( int x=0; x<Columns; x++ ){
				
				// Only cells marked free get a new piece, so after a match only the gaps left at
				// the top of each column are filled.
				if( gridDescriptor[x,y] == 1 ) {
	   				continue;
				}
				
				gridDescriptor[x, y] = 1;
				
				float posX;
				float posY = 0;
				int index;
				posX = startPosition.x + ( x * step );
				posY = startPosition.y - ( y * step );
				
				index = piecesToUse[UnityEngine.Random.Range( 0, piecesToUse.Count )];
				PlayingPieces[x, y] = new SAM_PlayingPiece( elementsPool.GetElement(), (SAM_ElementType)index);
				
				
				
				// The piece starts 100 to 500 units above its cell. MoveTo is then given the
				// cell's grid coordinates.
				PlayingPieces[x, y].Piece.transform.position = new Vector3( posX, posY + UnityEngine.Random.Range(100,500), startPosition.z );
				
				
				// The random index serves both as the SAM_ElementType and as the elementData
				// entry, so the two must be in the same order.
				PlayingPieces[x, y].pieceScript.data = elementData[index];

				if( !GotScale )
				{
					SetGeneralScale( PlayingPieces[x, y] );
				}
				
				PlayingPieces[x, y].pieceScript.DeSelect();
				PlayingPieces[x, y].Piece.transform.localScale = generalScale;
				
				// Records the cell centre for (x, y) before the piece is told to move there.
				SAM_GridPositions.SetPosition( x, y, posX, posY );
				
				PlayingPieces[x, y].pieceScript.MoveTo( x, y );
				
			
			}
		}
	}
	
	void SlideDown( int x, int y ){
		
		if( y >= Rows ) {
			return;
		}
		
		// Scans from row y up to row 0 and moves each occupied piece down one row when the cell
		// below is free. If the bottom three rows of a column are cleared, the piece in row 2
		// falls to 3, the recursive call carries it on to 4 and 5, and the scan then moves the
		// pieces above it.
		for( int i=y; i>=0; i-- ){
			if( PlayingPieces[x,i] == null || PlayingPieces[x,i].Piece == null ){
				continue;
			}
			
			Point nextPos = GetNextSlidingPosition( x, i );
			
			if( nextPos.y >= 0 && gridDescriptor[x,i] != 0 ){
				
				PlayingPieces[x,i].Selected = false;
				PlayingPieces[x,i].pieceScript.MoveTo( nextPos.x, nextPos.y );
				
				PlayingPieces[nextPos.x, nextPos.y] = PlayingPieces[x,i];
				gridDescriptor[nextPos.x, nextPos.y] = 1;
				PlayingPieces[x,i] = null;
				gridDescriptor[x,i] = 0;
				
				if( audio != null && SlidePieceSound != null ){
					audio.PlayOneShot( SlidePieceSound );
				}
				
				// Restarting the scan one row below the new position lets the piece just moved
				// keep falling a row at a time. Each step calls MoveTo again and plays the slide
				// sound.
				SlideDown( nextPos.x, nextPos.y + 1 );
			}
		}
	}
	
	/// <summary>
	/// Returns the cell directly below when it is inside the board and empty in both arrays.
	/// Otherwise it returns (-1,-1), which stops the slide.
	/// </summary>
	Point GetNextSlidingPosition( int x, int y ){
		
		Point nextPos = new Point();
		nextPos.x = -1;
		nextPos.y = -1;
		
		if( y+1 < Rows && gridDescriptor[x, y+1] != 1 && PlayingPieces[x,y+1] == null ){
			nextPos.x = x;
			nextPos.y = y + 1;
		}
		
		return nextPos;
	}
	
	void GetPiecesToUse()
	{
		piecesToUse.Clear();
		
		for( int i=0; i<maxPieces; i++ )
		{
			bool mustAdd = true;
			
			int id = 0;
			// Draws until it gets an id not already chosen, so the list ends up with maxPieces
			// distinct elementData indexes. The loop only ends if elementData has at least
			// maxPieces entries.
			do{
				id = UnityEngine.Random.Range( 0, elementData.Length );
				
				if( !piecesToUse.Contains( id ) )
				{
					piecesToUse.Add( id );
					mustAdd = false;
				}
			}while( mustAdd );
		}
	}
}
