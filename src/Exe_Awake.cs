/*
 * Keeps one persistent object that launches a helper executable and drives it through its
 * redirected standard input and output, toggling gaze-driven mouse control from tagged on-screen
 * buttons or the X key. Awake starts the helper once and subscribes to scene changes; on each
 * change the tagged buttons are collected again, given click listeners and tinted to show whether
 * control is on. Lines read from the helper's output set a detection flag or bring the stored game
 * window to the front, and the helper is shut down when the application quits.
 */
using System;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Debug = UnityEngine.Debug;

public class Exe_Awake : MonoBehaviour {

	/// <summary>
	/// Static so the helper process outlives scene loads and duplicate instances.
	/// </summary>
	private static Process cmdprocess;
	private static GameObject exe_Awake;

	/// <summary>
	/// Once true, any later instance destroys its own object in Awake.
	/// </summary>
	private static bool process_flag = false;
	private ProcessStartInfo samp;

	private GameObject awaker;
	/// <summary>
	/// True while mouse control is requested on; it decides the button tint and which command
	/// ClickedGazeBtn sends.
	/// </summary>
	private bool X_Push = false;

	private const string MOUSE_ON = "0";
	private const string MOUSE_OFF = "1";


	private string s;

	float time;

	/// <summary>
	/// Set from the output-reading thread when the helper prints "10" while control is on, and
	/// cleared about once per second by DetectingEyes.
	/// </summary>
	public static bool DetectingEyes_bool = false;

	//シーン移動時のステージにより動作を変化させる
	private void ChangedActiveScene(Scene current, Scene next){
		string currentName = current.name;
		if (currentName == null) {
			currentName = "Replaced";
		}
		Debug.Log("Scenes: " + currentName + ", " + next.name);
		// The finally block still runs the toggle if the button search throws; in both branches,
		// control that was on is switched off, so each scene starts with it off.
		try{
			SerchEyeMoTButtonImage ();
		}finally{
			if(current.buildIndex == 0 ){
				if(X_Push){
					ClickedGazeBtn ();
				}
			}else if(X_Push){
				ClickedGazeBtn ();
			}
		}
	}

	GameObject cautionCanvas;

	List<Image> eye_image;
	List<Button> eye_button;
	//シーン移動時のボタンeyemotを探索
	private void SerchEyeMoTButtonImage(){
		// Rebuilt on every scene change; each tagged object adds one image and one button.
		GameObject[] serch = GameObject.FindGameObjectsWithTag ("exe_awake");
		eye_image = new List<Image> ();
		eye_button = new List<Button> ();
		foreach (GameObject target in serch) {
			eye_image.Add (target.GetComponent<Image> ());
			eye_button.Add (target.GetComponent<Button> ());
		}
		foreach (Button _eyeButton in eye_button) {
			
			// The listener toggles only while that button component is enabled.
			_eyeButton.onClick.AddListener(() =>{
			if(_eyeButton.enabled){
				ClickedGazeBtn ();
			}
			});
		}
		foreach (Image _eyeButtonImage in eye_image) {
			if (X_Push) {
				_eyeButtonImage.color = new Color (1f, 1f, 1f, 1f);
			} else {
				_eyeButtonImage.color = new Color (0.3f, 0.3f, 0.3f, 1f);
			}
		}
	}

	/// <summary>
	/// The window handle is taken here on the main thread so SetUnityWindowHandle can bring that
	/// window back later.
	/// </summary>
	private void Awake() {
		
		GetUnityWindowHandle ();

		if (exe_Awake == null) {
			if (!process_flag) {
				Process_Start ();
				process_flag = true;

				exe_Awake = gameObject;

				//シーン移動しても、消えないように設定
				DontDestroyOnLoad (gameObject);

				//シーン移動時にやりたい関数の追加
				SceneManager.activeSceneChanged += ChangedActiveScene;
			} else {
				Destroy (gameObject);
			}
		} else {
			Destroy (gameObject);
		}
	}

	private void Process_Start(){

		time = 0f;

		DetectingEyes_bool = false;

		//シーン移動しても、消えないように設定
		DontDestroyOnLoad (gameObject);

		// The process is created only once; either way it is sent mouse_off so control starts off.
		if (cmdprocess == null) {
			

			cmdprocess = new Process();



			cmdprocess.StartInfo.FileName = Application.dataPath + "/../EyeMoTMouse\\EyeMoTMouse.exe";
				
			cmdprocess.StartInfo.Arguments = "30";

			cmdprocess.EnableRaisingEvents = true;
			cmdprocess.Exited += new System.EventHandler(cmdprocess_Exited);
				
			cmdprocess.StartInfo.UseShellExecute = false;
			cmdprocess.StartInfo.WindowStyle = ProcessWindowStyle.Minimized;
			// Output is read asynchronously, so OutputHandler runs on a thread-pool thread, not on
			// Unity's main thread.
			cmdprocess.StartInfo.RedirectStandardOutput = true;
			cmdprocess.StartInfo.RedirectStandardInput = true;
			cmdprocess.OutputDataReceived += new System.Diagnostics.DataReceivedEventHandler (OutputHandler);
		
			cmdprocess.Start ();
			cmdprocess.BeginOutputReadLine ();

		}

		cmdprocess.StandardInput.WriteLine("mouse_off");
		X_Push = false;
	}

	//視線追従指示の制御・視線追従が止まっていないかの監視を行う
	private void Update() {

		// Runs DetectingEyes once more than a second of frame time has built up.
		time += Time.deltaTime;
		if(time > 1f){
			DetectingEyes ();
			time = 0f;
		}

		if (Input.GetKeyDown (KeyCode.X)) {
			foreach (Button _eyeButton in eye_button) {
				if(_eyeButton.enabled){
					_eyeButton.onClick.Invoke ();
				}
			}
			Debug.Log ("X_Push");
		}
	}
		

	private string outputData;
		

	//視線追従Exeの標準出力をチェック
	private void OutputHandler(object sender, System.Diagnostics.DataReceivedEventArgs args) {
		if (!string.IsNullOrEmpty(args.Data))
		{
			// Lines are trimmed before matching; MOUSE_OFF and "StartUp" both bring the stored
			// window to the front, and "StartUp" also resends mouse_off.
			s = args.Data.Trim();
			switch (s)
			{
			case MOUSE_ON:
				Debug.Log("Yes!");
				break;
			case MOUSE_OFF:
				Debug.Log("No!");
				SetUnityWindowHandle();
				break;
			case "StartUp":
				cmdprocess.StandardInput.WriteLine("mouse_off");
				SetUnityWindowHandle();
				break;
			case "10":
				if(X_Push) {
					DetectingEyes_bool = true;
				}
				break;
			default:
				break;
			}
		}
	}
		

	//視線追従が途切れていないかをチェック
	private void DetectingEyes(){
		// The flag is cleared at each check, so a check with no new "10" line since the previous
		// one logs false.
		if(DetectingEyes_bool){
			DetectingEyes_bool = false;
		}else{
			Debug.Log ("false");
		}
	}

	private void cmdprocess_Exited(object sender, System.EventArgs e) {
	}

	//視線追従Exeを終了させる
	private void OnApplicationQuit() {
		if (cmdprocess != null)
		{
			// Asks for a clean exit, waits up to 1.5 s, then kills the process if it still runs.
			cmdprocess.StandardInput.WriteLine("exit");
			if (!cmdprocess.WaitForExit(1500))
			{
				cmdprocess.Kill();
			}
			cmdprocess.Dispose();
			cmdprocess = null;
		}
	}

	/// <summary>
	/// Toggles control; turning it on also hides CautionCanvas, and the empty catch absorbs the
	/// exception when no such object exists.
	/// </summary>
	public void ClickedGazeBtn(){
		if (!X_Push) {
			foreach (Image _eyeButtonImage in eye_image) {
				if (_eyeButtonImage.enabled) {
					_eyeButtonImage.color = new Color (1f, 1f, 1f, 1f);  
				}
			}
			cmdprocess.StandardInput.WriteLine ("mouse_on");
			X_Push = true;

			try{
				cautionCanvas = GameObject.Find ("CautionCanvas");
				if (cautionCanvas.activeSelf) {
					cautionCanvas.SetActive(false);
				}
			}catch{}

		} else {
			foreach (Image _eyeButtonImage in eye_image) {
				if (_eyeButtonImage.enabled) {
					_eyeButtonImage.color = new Color (0.3f, 0.3f, 0.3f, 1f);
				}
			}
			cmdprocess.StandardInput.WriteLine ("mouse_off");
			X_Push = false;
		}
	}

	/// <summary>
	/// Only ever switches control off; it does nothing when control is already off.
	/// </summary>
	public void CheckGazeRunning(){
		if (!X_Push) {
			return;
		}
		if (X_Push) {
			cmdprocess.StandardInput.WriteLine ("mouse_off");
			X_Push = false;
		}
	}

	[DllImport("user32.dll", EntryPoint="EnumThreadWindows")]
	extern static bool EnumThreadWindows(int dwThreadId, EnumThreadDelegate lpfn, IntPtr lParam);

	[DllImport("Kernel32.dll", EntryPoint="GetCurrentThreadId")]
	extern static int GetCurrentThreadId();

	[DllImport("user32.dll") ]
	extern static bool SetForegroundWindow(System.IntPtr hWnd);

	protected delegate bool EnumThreadDelegate(IntPtr hWnd, IntPtr lParam);

	/// <summary>
	/// Enumerates the windows owned by the calling thread and keeps the first handle; it returns
	/// IntPtr.Zero when the thread owns none.
	/// </summary>
	private static IntPtr GetWindowHandle()
	{
		IntPtr returnHwnd = IntPtr.Zero;
		EnumThreadWindows(GetCurrentThreadId(), (hWnd, lParam) =>
			{
				if (returnHwnd == IntPtr.Zero)
				{
					returnHwnd = hWnd;
				}
				return true;
			}, IntPtr.Zero);
		return returnHwnd;
	}

	static IntPtr unityWindowHandle;

	void GetUnityWindowHandle()
	{
		unityWindowHandle = GetWindowHandle ();
	}

	void SetUnityWindowHandle()
	{
		SetForegroundWindow(unityWindowHandle);
	}
}
