using UnityEngine;

public class SAM_DemoGameManager : MonoBehaviour {
	
	public GUISkin guiSkin;
	
	void Start () {
		// The plugin setting is static, so this overrides any value set elsewhere before this
		// Start.
		SwipeAndMatch.LevelTime = 0.2f;
		// Set the Delegateion method. 
		// The MyGUIUpdater will have to have the correct signature!
		SwipeAndMatch.OnGUIMethod = MyGUIUpdater;
	}

	// This is the GUI Updater function we will pass to the SwipeAndMatch plugin
	void MyGUIUpdater(){
		// If you have some fancy GUI assets your can set them here.
		GUI.skin = guiSkin;

		GUILayout.BeginVertical();
			// The SwipeAndMatch.CurrentScore is the game score 
			GUILayout.Label("Points: " + SwipeAndMatch.CurrentScore.ToString() );
			GUILayout.Label("Pieces cleaned: " + SwipeAndMatch.TotalDestroyedPieces.ToString() );

			// We will create the Game Over/Play Again buttons, so the run only if 
			// the SwipeAndMatch.TimeOut is false.
			if(!SwipeAndMatch.TimeOut){
					// The SwipeAndMatch.RemainingTimeScaled is a value between 0 nad 1. 
					// So we can use it to display the HorizontalSlider.
					GUILayout.HorizontalSlider(SwipeAndMatch.RemainingTimeScaled, 0.0f, 1.0f);

					// A scaled value of 0.25 shows as 25.
					GUILayout.Label("Remaining Time (%): " + (SwipeAndMatch.RemainingTimeScaled*100).ToString());
			} else {
				// Create Game Over, and Play Again buttons
				GUILayout.Label("GAME OVER");

				// Each button restarts the plugin's board with the two sizes shown in its label.
				if(GUILayout.Button("PLAY AGAIN (8x8)")){
					SwipeAndMatch.InitLevel(8,8);			
				}

				if(GUILayout.Button("PLAY AGAIN (5x5)")){
					SwipeAndMatch.InitLevel(5,5);			
				}

				if(GUILayout.Button("PLAY AGAIN (8x5)")){
					SwipeAndMatch.InitLevel(8,5);			
				}
			}
		GUILayout.EndHorizontal();
	}
}
