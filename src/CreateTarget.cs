/*
 * Builds the target objects for a gaze test, their copies for the result screen and the heat-map
 * camera, and the stage, leaf and trace images for the gaze-following mode.
 * CreatedStartTargetObject reads the layout key and texture name from the static test settings. It
 * lays out TOTALOBJECTNUM targets in rows at depth 35 and writes the on-screen spacing and size of
 * a target back to those settings. Both result methods reuse the offset, texture and cover sprite
 * stored by that call, so it has to run first on the same instance. The gaze-following start
 * method keeps handles to its stage and leaf, which the result method destroys before rebuilding
 * everything under the result parent.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class CreateTarget : MonoBehaviour {

	public Camera MainCamera;

	[SerializeField]
	private GameObject targetObject;
	[SerializeField]
	private GameObject bigTargetObject;
	[SerializeField]
	private GameObject resultTargetObject;
	[SerializeField]
	private GameObject resultBigTargetObject;
	[SerializeField]
	private Texture2D defaultTexture;
	[SerializeField]
	private Texture2D narutoTexture;
	[SerializeField]
	private Texture2D flowerTexture;
	[SerializeField]
	private Texture2D shibaTexture;
	[SerializeField]
	private Sprite coverTexture_Circle;
	[SerializeField]
	private Sprite coverTexture_Naruto;
	[SerializeField]
	private Sprite coverTexture_flower;
	[SerializeField]
	private Sprite coverTexture_shiba;

	[SerializeField]
	private GameObject GazeFollowingStageParentObject_obj;
	[SerializeField]
	private GameObject GazeFollowingStageResultParentObject_obj;
	[SerializeField]
	private GameObject GazeFollowingStage_obj;
	[SerializeField]
	private GameObject GazeFollowingStageLeaf_obj;
	[SerializeField]
	private GameObject gazeFollowTraceImage_obj;
	[SerializeField]
	private Transform pdfforHeatMapCamera_obj;
	[SerializeField]
	private Camera pdfforHeatMapCamera;

	private List<float> createRot_list;

	private bool createdStartObject;
	private bool createdResultObject;

	// Use this for initialization
	void Start () {
		createdStartObject = false;
		createdResultObject = false;
	}

	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Texture and cover sprite chosen by CreatedStartTargetObject and reused by both result
	/// methods; if a result method runs before it, both are still null.
	/// </summary>
	private Texture2D useTex;
	private Sprite coverTex;

	/// <summary>
	/// X of the leftmost column for the 9, 6 and 4 layouts; the 15-target layout ignores it and
	/// always starts at -6.
	/// </summary>
	private float sPos;

	/// <summary>
	/// Holds the most recently created object; after the start loop that is the last target, whose
	/// scale feeds ObjectSize.
	/// </summary>
	private GameObject pushObject;

	/// <summary>
	/// Recreated on every CreatedStartTargetObject call; only the first two targets and their
	/// screen positions are read afterwards.
	/// </summary>
	private List<GameObject> targetObjectList;
	private List<Vector3> pos;

	public void CreatedStartTargetObject() {

		targetObjectList = new List<GameObject>();
		pos = new List<Vector3>();

		// A key matching no case leaves sPos at its previous value, which is 0 on the first call.
		switch (StaticVariableField_For_GazeTest.PanelPos_str) {
		case "Left":
			sPos = -6;
			break;
		case "Center":
			sPos = -3;
			break;
		case "Right":
			sPos = 0;
			break;

		case "6":
			sPos = -5;
			break;
		case "4Left":
			sPos = -5;
			break;
		case "4Center":
			sPos = -2.5f;
			break;
		case "4Right":
			sPos = 0;
			break;
		}

		// Set before the switch so an unknown texture name still gets the default texture, though
		// coverTex then keeps its previous value.
		useTex = defaultTexture;

		switch (StaticVariableField_For_GazeTest.PanelTextureName) {
		case "Default":
			useTex = defaultTexture;
			coverTex = coverTexture_Circle;
			break;
		case "Naruto":
			useTex = narutoTexture;
			coverTex = coverTexture_Naruto;
			break;
		case "Flower":
			useTex = flowerTexture;
			coverTex = coverTexture_flower;
			break;
		case "Shiba":
			useTex = shibaTexture;
			coverTex = coverTexture_shiba;
			break;
		}

		// The count is checked again inside the loop; with a count other than 15, 9, 6 or 4
		// nothing is created, and the reads of targetObjectList[1] below then throw
		// ArgumentOutOfRangeException.
		for (int i = 0; i < StaticVariableField_For_GazeTest.TOTALOBJECTNUM; i++) {
			switch (StaticVariableField_For_GazeTest.TOTALOBJECTNUM) {
			case 15:
				// Five columns 3 units apart from x = -6, rows 3 units apart from y = 4 downwards;
				// for example i = 7 gives column 2, row 1, so (0, 1, 35).
				pushObject = Instantiate (targetObject, new Vector3 (-6 + i % 5 * 3, 4 - i / 5 * 3, 35), Quaternion.identity);
				targetObjectList.Add (pushObject);
				pushObject.GetComponent<OnThisObject> ().ThisNum = i;
				pushObject.GetComponent<Renderer> ().material.mainTexture = useTex;
				pushObject.transform.Find ("Canvas/CoverImage").GetComponent<Image>().sprite = coverTex;
				// Only the target with index 0 is flagged as the first one.
				if (i == 0) {
					pushObject.GetComponent<OnThisObject> ().FirstObject = true;
				} else {
					pushObject.GetComponent<OnThisObject> ().FirstObject = false;
				}
				break;
			case 9:
				// Three columns 3 units apart starting at sPos; with "Center" (sPos = -3), i = 4
				// lands at (0, 1, 35).
				pushObject = Instantiate (targetObject, new Vector3 (sPos + i % 3 * 3, 4 - i / 3 * 3, 35), Quaternion.identity);
				targetObjectList.Add (pushObject);
				pushObject.GetComponent<OnThisObject> ().ThisNum = i;
				pushObject.GetComponent<Renderer> ().material.mainTexture = useTex;
				pushObject.transform.Find ("Canvas/CoverImage").GetComponent<Image>().sprite = coverTex;
				if (i == 0) {
					pushObject.GetComponent<OnThisObject> ().FirstObject = true;
				} else {
					pushObject.GetComponent<OnThisObject> ().FirstObject = false;
				}
				break;
			case 6:
				// Larger prefab on a 5-unit grid, three per row; with sPos = -5, i = 5 lands at
				// (5, -1.7, 35).
				pushObject = Instantiate (bigTargetObject, new Vector3 (sPos + i % 3 * 5, 3.3f - i / 3 * 5, 35), Quaternion.identity);
				targetObjectList.Add (pushObject);
				pushObject.GetComponent<OnThisObject> ().ThisNum = i;
				pushObject.GetComponent<Renderer> ().material.mainTexture = useTex;
				pushObject.transform.Find ("Canvas/CoverImage").GetComponent<Image>().sprite = coverTex;
				if (i == 0) {
					pushObject.GetComponent<OnThisObject> ().FirstObject = true;
				} else {
					pushObject.GetComponent<OnThisObject> ().FirstObject = false;
				}
				break;
			case 4:
				// Two per row on the 5-unit grid; with "4Center" (sPos = -2.5), i = 3 lands at
				// (2.5, -1.7, 35).
				pushObject = Instantiate (bigTargetObject, new Vector3 (sPos + i % 2 * 5, 3.3f - i / 2 * 5, 35), Quaternion.identity);
				targetObjectList.Add (pushObject);
				pushObject.GetComponent<OnThisObject> ().ThisNum = i;
				pushObject.GetComponent<Renderer> ().material.mainTexture = useTex;
				pushObject.transform.Find ("Canvas/CoverImage").GetComponent<Image>().sprite = coverTex;
				if (i == 0) {
					pushObject.GetComponent<OnThisObject> ().FirstObject = true;
				} else {
					pushObject.GetComponent<OnThisObject> ().FirstObject = false;
				}
				break;
			}
		}

		//pos[0] : 0番オブジェクトX座標
		//pos[1] : 1番オブジェクトX座標
		pos.Add( MainCamera.WorldToScreenPoint(targetObjectList[0].GetComponent<Transform>().position) );
		// Needs at least two targets; index 1 sits one column step to the right of index 0, so the
		// x difference of their screen points is one step in pixels.
		pos.Add( MainCamera.WorldToScreenPoint(targetObjectList[1].GetComponent<Transform>().position) );

		StaticVariableField_For_GazeTest.ObjectDistance = pos[1].x - pos[0].x;

		// Converts the last target's world width to pixels using pixels per world unit from the
		// first two targets: with scale x 1.5, a 3-unit step and a 120-pixel gap, the size is 1.5
		// / 3 * 120 = 60.
		StaticVariableField_For_GazeTest.ObjectSize = pushObject.transform.localScale.x / (targetObjectList[1].GetComponent<Transform>().position.x - targetObjectList[0].GetComponent<Transform>().position.x) * (pos[1].x - pos[0].x);

		Debug.Log("pos[1] - pos[0]: " + (pos[1].x - pos[0].x).ToString());
		Debug.Log("オブジェクトサイズ : " + StaticVariableField_For_GazeTest.ObjectSize.ToString());

	}

	//リザルト画面での演出を行う
	public void CreatedResultTargetObject() {
		// Same positions as the start layout but with the result prefabs; the objects are not kept
		// and get no index or first-object flag.
		for (int i = 0; i < StaticVariableField_For_GazeTest.TOTALOBJECTNUM; i++) {
			switch (StaticVariableField_For_GazeTest.TOTALOBJECTNUM) {
			case 15:
				pushObject = Instantiate (resultTargetObject, new Vector3 (-6 + i % 5 * 3,
					4 - i / 5 * 3, 35), Quaternion.identity);
				pushObject.GetComponent<Renderer> ().material.mainTexture = useTex;
				pushObject.transform.Find ("Canvas/CoverImage").GetComponent<Image>().sprite = coverTex;
				break;
			case 9:
				pushObject = Instantiate (resultTargetObject, new Vector3 (sPos + i % 3 * 3,
					4 - i / 3 * 3, 35), Quaternion.identity);
				pushObject.GetComponent<Renderer> ().material.mainTexture = useTex;
				pushObject.transform.Find ("Canvas/CoverImage").GetComponent<Image>().sprite = coverTex;
				break;
			case 6:
				pushObject = Instantiate (resultBigTargetObject, new Vector3 (sPos + i % 3 * 5, 3.3f - i / 3 * 5, 35), Quaternion.identity);
				pushObject.GetComponent<Renderer> ().material.mainTexture = useTex;
				pushObject.transform.Find ("Canvas/CoverImage").GetComponent<Image>().sprite = coverTex;
				break;
			case 4:
				pushObject = Instantiate (resultBigTargetObject, new Vector3 (sPos + i % 2 * 5, 3.3f - i / 2 * 5, 35), Quaternion.identity);
				pushObject.GetComponent<Renderer> ().material.mainTexture = useTex;
				pushObject.transform.Find ("Canvas/CoverImage").GetComponent<Image>().sprite = coverTex;
				break;
			}
		}
	}

	//PDF出力時での演出を行う
	public void CreatedResultPDFTargetObject() {
		// Same layouts as the result screen, shifted right by the heat-map camera's x position.
		for (int i = 0; i < StaticVariableField_For_GazeTest.TOTALOBJECTNUM; i++) {
			int pdfTarget = StaticVariableField_For_GazeTest.TOTALOBJECTNUM;

			switch (pdfTarget) {
			case 15:
				pushObject = Instantiate (resultTargetObject, new Vector3 ((-6 + i % 5 * 3)  + pdfforHeatMapCamera_obj.position.x,
					4 - i / 5 * 3, 35), Quaternion.identity);
				pushObject.GetComponent<Renderer> ().material.mainTexture = useTex;
				pushObject.transform.Find ("Canvas/CoverImage").GetComponent<Image>().sprite = coverTex;
				// Only the object and its direct children move to layer 11; deeper descendants
				// such as Canvas/CoverImage keep their prefab layer.
				pushObject.layer = 11;
				foreach (Transform child in pushObject.transform) {
					child.gameObject.layer = 11;
				}
				break;
			case 9:
				pushObject = Instantiate (resultTargetObject, new Vector3 ((sPos + i % 3 * 3) + pdfforHeatMapCamera_obj.position.x,
					4 - i / 3 * 3, 35), Quaternion.identity);
				pushObject.GetComponent<Renderer> ().material.mainTexture = useTex;
				pushObject.transform.Find ("Canvas/CoverImage").GetComponent<Image>().sprite = coverTex;
				pushObject.layer = 11;
				foreach (Transform child in pushObject.transform) {
					child.gameObject.layer = 11;
				}
				break;
			case 6:
				pushObject = Instantiate (resultBigTargetObject, new Vector3 (sPos + i % 3 * 5 + pdfforHeatMapCamera_obj.position.x, 3.3f - i / 3 * 5, 35), Quaternion.identity);
				pushObject.GetComponent<Renderer> ().material.mainTexture = useTex;
				pushObject.transform.Find ("Canvas/CoverImage").GetComponent<Image>().sprite = coverTex;
				pushObject.layer = 11;
				foreach (Transform child in pushObject.transform) {
					child.gameObject.layer = 11;
				}
				break;
			case 4:
				pushObject = Instantiate (resultBigTargetObject, new Vector3 (sPos + i % 2 * 5 + pdfforHeatMapCamera_obj.position.x, 3.3f - i / 2 * 5, 35), Quaternion.identity);
				pushObject.GetComponent<Renderer> ().material.mainTexture = useTex;
				pushObject.transform.Find ("Canvas/CoverImage").GetComponent<Image>().sprite = coverTex;
				pushObject.layer = 11;
				foreach (Transform child in pushObject.transform) {
					child.gameObject.layer = 11;
				}
				break;
			}
		}
	}

	/// <summary>
	/// Latest stage and leaf instances, kept so the result method can destroy them.
	/// </summary>
	GameObject stageObj;
	GameObject stageLeafObj;

	//視線追従時のオブジェクトを作成
	public void CreatedStartTargetObject_GazeFollowing() {
		//ステージを生成
		stageObj = Instantiate(GazeFollowingStage_obj, Vector3.zero, Quaternion.identity);
		// Setting the parent keeps the world position, so local position and scale are reset
		// afterwards to sit at the parent's origin at unit scale.
		stageObj.transform.parent = GazeFollowingStageParentObject_obj.transform;
		stageObj.transform.localPosition = new Vector3 (0f, 0f, 0f);
		// As the first child it comes before every sibling in the parent's child order.
		stageObj.transform.SetAsFirstSibling ();
		stageObj.transform.localScale = Vector3.one;

		//葉っぱアイコンを生成
		stageLeafObj = Instantiate (GazeFollowingStageLeaf_obj, Vector3.zero, Quaternion.identity);
		stageLeafObj.transform.parent = GazeFollowingStageParentObject_obj.transform;
		stageLeafObj.transform.localPosition = new Vector3 (0f, 0f, 0f);
		stageLeafObj.transform.SetSiblingIndex(16);
		stageLeafObj.transform.localScale = Vector3.one;
	}

	//視線追従時のリザルトオブジェクトを作成
	public void CreatedResultTargetObject_GazeFollowing() {
		// Destroy takes effect at the end of the frame, so the old stage and leaf still exist for
		// the rest of this call.
		Destroy(stageObj);
		Destroy (stageLeafObj);

		//リザルト画面用ステージを作成
		createRot_list = new List<float> ();
		// Angle step in degrees, e.g. 7 traces sit 51.43 apart and the last at 308.57.
		float remainder = 360.0f / StaticVariableField_For_GazeTest.TOTALOBJECTNUM_FOLLOWING;
		// Each trace image is rotated about z by its share of the circle and moved to index 0, so
		// later traces come before earlier ones in the child order.
		for (int i = 0; i < StaticVariableField_For_GazeTest.TOTALOBJECTNUM_FOLLOWING; i++) {
			GameObject afterPushObject = Instantiate (gazeFollowTraceImage_obj, Vector3.zero, Quaternion.identity);
			afterPushObject.transform.parent = GazeFollowingStageResultParentObject_obj.transform;
			afterPushObject.transform.localPosition = new Vector3 (0f, 0f, 0f);
			afterPushObject.transform.localScale = Vector3.one;
			afterPushObject.transform.localEulerAngles = new Vector3 (0f, 0f, remainder * i);
			afterPushObject.transform.SetSiblingIndex(0);
		}

		stageObj = Instantiate (GazeFollowingStage_obj, Vector3.zero, Quaternion.identity);
		stageObj.transform.parent = GazeFollowingStageResultParentObject_obj.transform;
		stageObj.transform.localPosition = new Vector3 (0f, 0f, 0f);
		stageObj.transform.SetAsFirstSibling ();
		stageObj.transform.localScale = Vector3.one;

		//葉っぱアイコンを生成
		stageLeafObj = Instantiate (GazeFollowingStageLeaf_obj, Vector3.zero, Quaternion.identity);
		stageLeafObj.transform.parent = GazeFollowingStageResultParentObject_obj.transform;
		stageLeafObj.transform.localPosition = new Vector3 (0f, 0f, 0f);
		stageLeafObj.transform.SetAsLastSibling ();
		stageLeafObj.transform.localScale = Vector3.one;
		// Stage and leaf end up at indices 0 and 1, before all trace images.
		stageObj.transform.SetSiblingIndex (0);
		stageLeafObj.transform.SetSiblingIndex(1);


		//PDF用カメラにズラしてインスタンス化
		GameObject pdfResultPushObj = Instantiate(GazeFollowingStageResultParentObject_obj, Vector3.zero, Quaternion.identity);
		pdfResultPushObj.GetComponent<Canvas>().enabled = true;
		pdfResultPushObj.GetComponent<Canvas> ().renderMode = RenderMode.ScreenSpaceCamera;
		pdfResultPushObj.GetComponent<Canvas> ().worldCamera = pdfforHeatMapCamera;
		pdfResultPushObj.GetComponent<Canvas> ().planeDistance = 36;
		pdfResultPushObj.layer = 11;
		// Only direct children are moved to layer 11; the leaf is found by its clone name and
		// re-centred.
		foreach (Transform child in pdfResultPushObj.transform) {
			child.gameObject.layer = 11;

			if (child.gameObject.name == "GazeFollowingStageLeafImage(Clone)") {
				child.transform.localPosition = Vector3.zero;
			}
		}
		pdfResultPushObj.GetComponent<CanvasScaler> ();
	}

}
