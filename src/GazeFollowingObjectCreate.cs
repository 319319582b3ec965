/*
 * Spawns following-test targets one at a time while GameStart is true. Start builds evenly spaced
 * angles and shuffles them. Each new instance is parented, then given the next angle through
 * Created. When the current instance is gone, the next one is spawned; after the last one,
 * GameStart is cleared. Start also sets MaxDistanceFollowing_flo for the accuracy score and
 * disables this component unless PlayMode is "Following".
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 追跡タスクにおいてオブジェクトを一定のタイミングで生成するスクリプト
/// </summary>
public class GazeFollowingObjectCreate : MonoBehaviour
{
    //プリハブ
    [SerializeField] private GameObject gazeFollowingObject_obj;
    
    //親オブジェクト
    [SerializeField] private GameObject parentObject_obj;

    //オブジェクトを生成する数をカウント
    private int createObjectCount_int;
    
    //デバッグ用のブール
    private bool debugBool;
    
    //オブジェクトを一つ生成するごとに変化するブール
    private bool createdGazeFollowingObj_bool;
    
    //動く対象物の向きが入るリスト
    private List<float> createRot_list;

    //動く対象物の生成する位置
    private Vector3 createPos;

    //対象物が消えたかどうかを判定するためのゲームオブジェクト
    private GameObject createObject_obj;

    private void Start()
    {
        createRot_list = new List<float>();
        // This is the angle step. For example, 8 targets give 45°, producing 0, 45, …, 315.
        float count = 360f / StaticVariableField_For_GazeTest.TOTALOBJECTNUM_FOLLOWING;

        //対象物の数だけ方向を与える
        for (int i = 0; i < StaticVariableField_For_GazeTest.TOTALOBJECTNUM_FOLLOWING; i++)
        {
            createRot_list.Add(count * i);
        }        

        //方向を格納したリストをシャッフル
        for (int i = 0; i < createRot_list.Count; i++)
        {
            // Each slot swaps with a random index from the whole list. Every angle still appears
            // exactly once.
            int r = Random.Range(0, StaticVariableField_For_GazeTest.TOTALOBJECTNUM_FOLLOWING);
            float tmp = createRot_list[i];
            createRot_list[i] = createRot_list[r];
            createRot_list[r] = tmp;
        }

        createObjectCount_int = 0;
        debugBool = false;
        createPos = new Vector3(0, 0, 0);
        // Half the prefab's width, scaled by the parent's x scale, becomes the per-sample distance
        // ceiling in the accuracy calculation.
        StaticVariableField_For_GazeTest.MaxDistanceFollowing_flo = parentObject_obj.GetComponent<Transform>().localScale.x * gazeFollowingObject_obj.GetComponent<RectTransform>().sizeDelta.x / 2.0f;

        //Modeが追跡タスクではない場合このスクリプトを停止
        if (StaticVariableField_For_GazeTest.PlayMode != "Following")
        {
            // GetComponent returns this component, so disabling it stops Update. The values above
            // are already set by then.
            GetComponent<GazeFollowingObjectCreate>().enabled = false;
        }
    }

    private void Update()
    {
        //ゲームがスタートしたら
        if (StaticVariableField_For_GazeTest.GameStart == true)
        {
            //初回に入ったときに一つ生成する
            if (createdGazeFollowingObj_bool != true)
            {
                //対象物を作る
                createObject_obj = Instantiate(gazeFollowingObject_obj, createPos, Quaternion.identity);
                // The target is parented before Created runs and before its localPosition is set,
                // so it starts at the parent's origin.
                createObject_obj.transform.parent = parentObject_obj.transform;

                //対象物の移動方向を与える
                createObject_obj.GetComponent<GazeFollowObject_States>().Created(createRot_list[createObjectCount_int]);

                createObject_obj.transform.localPosition = createPos;
                // The count rises on each spawn, so it also indexes the next angle.
                createObjectCount_int++;
                createObject_obj.transform.SetSiblingIndex(16);
                createdGazeFollowingObj_bool = true;
            }

            //対象物が既に消えている場合
            if (createObject_obj == null)
            {
                //生成オブジェクト数がTotal生成数と一致した場合、ゲームを終了する
                if (createObjectCount_int == StaticVariableField_For_GazeTest.TOTALOBJECTNUM_FOLLOWING)
                {
                    // Unity's == treats a destroyed object as null, so this runs once the last
                    // target has destroyed itself.
                    StaticVariableField_For_GazeTest.GameStart = false;
                }
                else
                {
                    // Clearing the flag makes the next Update spawn the following target.
                    createdGazeFollowingObj_bool = false;
                }

            }
        }
    }
}
