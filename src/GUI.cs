/*
 * Shows a single title button listing the controls; clicking it hides this screen and switches on
 * camera following and path movement.
 */
using UnityEngine;

public class GUI : MonoBehaviour {
private const string TitleScreenText = 
			  "Color Ride\n" +
			  "\n" +
			  "Controls:\n" +
			  "W - speed up\n" +
			  "S - slow down\n" +
			  "A,D - steer\n" +
			  "Q,E - twist\n" +
		 	  "Space - corner\n" +
			  "\n" +
			  "\n" +
			  "Click to play!";
	
	public void OnGUI() {
		Rect r = new Rect(10,10,580,430);
		if(UnityEngine.GUI.Button(r, TitleScreenText)) {
			// Disabling this component stops OnGUI, so the button disappears after the click.
			GetComponent<GUI>().enabled = false;	
			GetComponent<CameraFollow>().enabled = true;
			GameObject.Find("pathmarkers").GetComponent<PathBehavior>().enabled = true;
		}
	}
}
