using UnityEngine;
using UnityEngine.UI;

public class GazeCanvasResized : MonoBehaviour {

	[SerializeField]
	private CanvasScaler thisCanvas;

	// Use this for initialization
	void Awake () {
		// Reference resolution equals the screen, so UI is laid out 1:1 in pixels.
		float x = Screen.width;
		float y = Screen.height;

		thisCanvas.referenceResolution = new Vector2 (x, y);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
