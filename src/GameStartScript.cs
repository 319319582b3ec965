/*
 * Runs the countdown before a test and sets up the targets for the chosen play mode. Start builds
 * targets through CreateTarget, and in "Both" mode shows the consent form whenever the player name
 * differs from the last player who agreed. Update counts down only while the caution canvas is
 * hidden and the game has not started, then sets the static GameStart flag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameStartScript : MonoBehaviour {

	float gameStartTime;
	[SerializeField]
	private Text startText;
	[SerializeField]
	private GameObject gazeMouse;
	[SerializeField]
	private GameObject CreateObject;
	[SerializeField]
	private GameObject cautionCanvas;

	[SerializeField]
	private Canvas consentFormCanvas;

	[SerializeField]
	private AudioSource selectSE;

	[SerializeField]
	private CountDownSE countSE;

	/// <summary>
	/// Static, so the name of the last player who agreed survives scene reloads.
	/// </summary>
	static private string playerName = "";

	// Use this for initialization
	void Start () {
		gameStartTime = 5.5f;
		countFinish_bool = false;

		switch (StaticVariableField_For_GazeTest.PlayMode) {
		case "Gaze":
			CreateObject.GetComponent<CreateTarget>().CreatedStartTargetObject();
			StaticVariableField_For_GazeTest.Agree_bool = true;
			break;
		case "Following":
			CreateObject.GetComponent<CreateTarget>().CreatedStartTargetObject_GazeFollowing();
			StaticVariableField_For_GazeTest.Agree_bool = true;
			break;
		case "Both":
			CreateObject.GetComponent<CreateTarget>().CreatedStartTargetObject();
			if (playerName != StaticVariableField_For_GazeTest.PlayerName) {
				StaticVariableField_For_GazeTest.Agree_bool = false;
				consentFormCanvas.enabled = true;
				StaticVariableField_For_GazeTest.testPlayNum = 0;
			} 
			break;
		}

		ram = 0;

	}

	float countUp;
	float ram;
	bool countFinish_bool;

	// Update is called once per frame
	void Update () {
		if (!cautionCanvas.activeSelf) {
			if (!StaticVariableField_For_GazeTest.GameStart && !countFinish_bool) {
				CountDown ();
			}
		} 
	}

	private void CountDown(){
		// Counts down from 5.5; the text and the tick sound change only when the rounded value
		// changes, so the ticks show 5, 4, 3, 2 and 1. The end branch runs once, because
		// countFinish_bool then stops Update calling this.
		if (gameStartTime >= (0.6f)) {
			gameStartTime -= Time.deltaTime;
			countUp = Mathf.Round (gameStartTime);
			if (ram != countUp) {
				startText.text = gameStartTime.ToString ("N0");
				if (countUp != 0) {
					countSE.countUp ();
				}
				ram = countUp;
			}
		} else {
			countSE.CountEnd ();
			StaticVariableField_For_GazeTest.GameStart = true;
			startText.text = "";
			countFinish_bool = true;
		}
	}

	/// <summary>
	/// Restores the countdown so Update runs it again while GameStart is false.
	/// </summary>
	public void ResetValue(){
		ram = 0;
		countFinish_bool = false;
		gameStartTime = 5.5f;
	}

	public void ClickedAgreeBtn(){
		StaticVariableField_For_GazeTest.Agree_bool = true;
		consentFormCanvas.enabled = false;
		playerName = StaticVariableField_For_GazeTest.PlayerName;
		selectSE.Play ();
	}

	public void ClickedNonAgreeBtn(){
		SceneManager.LoadScene("TitleScene");
		selectSE.Play ();
	}
}
