/*
 * On Awake, when PlayMode is "Both", copies each saved Save_ setting back into the live
 * StaticVariableField_For_GazeTest fields and clears Saved_bool. It then shows testPlayNum in
 * playNum_txt before the first frame.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;


public class TitleManager : MonoBehaviour
{   
    [SerializeField] private TMP_Text playNum_txt;



    private void Awake() {  

        // Any other PlayMode leaves the live settings untouched and only updates the label.
        if(StaticVariableField_For_GazeTest.PlayMode == "Both")
        {
            // PlayModeがBothのときは、保存しておいた設定で
            // StaticVariableField_For_GazeTest.XXX を上書きする。
            StaticVariableField_For_GazeTest.TOTALOBJECTNUM = StaticVariableField_For_GazeTest.Save_TotalObjectNum;
            // This runs in Awake, before Start on the scene's active objects, so components that
            // read these values in Start see the restored ones.
            StaticVariableField_For_GazeTest.TOTALOBJECTNUM_FOLLOWING = StaticVariableField_For_GazeTest.Save_TotalObjectNum_Following;
            StaticVariableField_For_GazeTest.WORD_LOOPCOUNT = StaticVariableField_For_GazeTest.Save_WordLoopCount;
            StaticVariableField_For_GazeTest.PanelPos_str = StaticVariableField_For_GazeTest.Save_PanelPos_str;
            StaticVariableField_For_GazeTest.DestroyAnimationFlag = StaticVariableField_For_GazeTest.Save_Animation;
            StaticVariableField_For_GazeTest.PanelTextureName = StaticVariableField_For_GazeTest.Save_Design;
            StaticVariableField_For_GazeTest.Saved_bool = false;

        }

        //後々 ①の文字数のラベルを ---> ①XXXXX->999999999へ書き換えるので、
        //遷移してきて表示された値がTMPで書き換わることを2回繰り返すタイトルシーン始めを
        //見せないようにするため、ここで表示もする。
        playNum_txt.text = StaticVariableField_For_GazeTest.testPlayNum.ToString();
    }

    // Start is called before the first frame update
    void Start()
    {
    }


    // Update is called once per frame
    void Update()
    {
        
    }

}
