/*
 * Runs one target in the following test. FixedUpdate grows it during its first second, then shows
 * an exclamation mark with a sound until two seconds have passed. After that it moves outward
 * along its angle, speeding up each step and recording its world position and the mouse's screen
 * position. Once its distance from the parent's origin reaches half the canvas height, it slows to
 * a stop, enables the Animator and plays the dig sound. DestroyThisObject sends the recorded lists
 * to Calculation once and destroys the object. Created runs right after Instantiate, before Start,
 * so Start must leave the fields that Created sets untouched.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 追跡する対象物を操作するスクリプト
/// </summary>
public class GazeFollowObject_States : MonoBehaviour, IPointerEnterHandler,IPointerExitHandler
{
    //定数
    const float APPEARANCETIME = 1.0f;
    
    /// <summary>
    /// The exclamation mark is shown between 1 and 2 seconds; movement begins at 2 seconds.
    /// </summary>
    const float DELAYTIME = 2.0f;

    /// <summary>
    /// This is the speed cap in local units per physics step.
    /// </summary>
    const float MOVESPEED_flo = 3.0f;

    /// <summary>
    /// Starting at 0.01, this growth factor reaches the 3.0 cap after about 60 steps, because 0.01
    /// * 1.1^60 ≈ 3.04.
    /// </summary>
    const float MAGNIFICATION_PLUS = 1.1f;

    /// <summary>
    /// From about 3.0, this decay factor falls to 0.01 or below in about 26 steps.
    /// </summary>
    const float MAGNIFICATION_MINUS = 0.8f;
    
    [SerializeField] Animator anim;

    //ゲームオブジェクト関連
    [SerializeField] private GameObject ExclamationMark_obj;//!パーティクルオブジェクト

    [SerializeField] private GameObject soilSmokeParticle_obj;//土煙パーティクルオブジェクト

    //内部変数
    private int sendRot_int;//ゲーム終了時に移動方向を送る用の変数     

    /// <summary>
    /// Despite its name, this holds the current speed, which Move raises and Stop lowers.
    /// </summary>
    private float firstSpeed;//初期設定の移動スピード

    private float time_flo;//時間を図るための変数

    private float rad;//ラジアンを画像の角度に与えるための変数
    
    /// <summary>
    /// Half the canvas height, measured from the spawn point at the parent's origin.
    /// </summary>
    private float maxMoveDistance;//移動範囲の最大距離
        
    private float moveDistance;//移動距離

    private float walkRot_flo;//歩く動作時の角度

    private float walkTime_flo;//歩く動作時の時間

    private bool calc_bool;//計算を行うためのブール

    /// <summary>
    /// Once this is false, the movement branch never runs again, so Stop owns the object from then
    /// on.
    /// </summary>
    private bool move_bool;//外に出るともう追わせられないようにするためのブール

    /// <summary>
    /// This flag ensures the sound and the mark are created only once, even though the 1–2 second
    /// window spans many steps.
    /// </summary>
    private bool foundSE_bool;//見つけられた時の効果音を鳴らすためのブール

    private Vector2 parentCanvasScale_vec2;//親オブジェクト(背景オブジェクト)のキャンパスのサイズ

    private Vector3 directionOfTravel_vec3;//移動方向のベクトル

    /// <summary>
    /// This is the spawn rotation; the walking wobble is added on top of it each step.
    /// </summary>
    private Vector3 localRot;//キャンパス上の向きの基準値
       
    /// <summary>
    /// Move adds one entry per call to each of the four lists, so they stay equal in length.
    /// Positions are world coordinates, and gaze entries are screen pixels.
    /// </summary>
    private List<float> thisPosX;//このゲームオブジェクトの座標を記録するためのリスト

    private List<float> thisPosY;

    private List<float> gazeX;//視線の座標を記録するためのリスト

    private List<float> gazeY;

    private Calculation calculation;//計算を行うためのスクリプト

    private RectTransform rectTransform;//座標を取得するためのRectTransform
    
    private AudioSource foundSE_aSource;//見つけられたときの効果音のオーディオソース

    private AudioSource runAwaySE_aSource;//逃げるときの効果音のオーディオソース

    private AudioSource digSE_aSource;//もぐるときの効果音のオーディオソース

    private GameObject exclamationMark;//見つけられた際にだすエクスクラメーションマーク用のオブジェクト

    private GameObject soilSmoke;//土煙のオブジェクト


    private void Start()
    {
        anim.enabled = false;
        calc_bool = false;
        move_bool = true;
        foundSE_bool = false;
        onMouse_bool = false;

        firstSpeed = 0.01f;//移動する時の速さを遅くしていく
        time_flo = 0;//時間をリセット
        walkRot_flo = 0;
        walkTime_flo = 0;

        moveDistance = 0;//現時点での移動距離は0

        thisPosX = new List<float>();
        thisPosY = new List<float>();
        gazeX = new List<float>();
        gazeY = new List<float>();

        foundSE_aSource = GameObject.Find("SoundObjects/FoundSEObject").GetComponent<AudioSource>();
        runAwaySE_aSource = GameObject.Find("SoundObjects/RunAwaySEObject").GetComponent<AudioSource>();
        digSE_aSource = GameObject.Find("SoundObjects/DigSEObject").GetComponent<AudioSource>();
    }

    /// <summary>
    /// クリエイトスクリプトから生成時の方向を取得
    /// 移動方向を計算し、キャンパスのサイズを取得
    /// ローカル座標を取得
    /// </summary>
    /// <param name="rot"></param>
    public void Created(float rot)
    {
        // The angle is truncated for sending, so 22.5 is sent as 22.
        sendRot_int = (int)rot;
        rad = 0.017453292519943295769236907684886f;//ラジアン
        rectTransform = GetComponent<RectTransform>();
        transform.eulerAngles = new Vector3(0, 0, rot);//内向きになるように回転
        // This is the object's rotated up vector. For example, rot 0 gives (0, 1) and rot 90 gives
        // (-1, 0).
        directionOfTravel_vec3 = new Vector3(-Mathf.Sin(rad * rot), Mathf.Cos(rad * rot), 0);
        calculation = GameObject.Find("ScriptObject").GetComponent<Calculation>();
        parentCanvasScale_vec2 = GameObject.Find("Canvas").GetComponent<RectTransform>().sizeDelta;
        maxMoveDistance = parentCanvasScale_vec2.y / 2;
        // This is read after eulerAngles is set, so it holds the spawn rotation relative to the
        // parent.
        localRot = transform.localEulerAngles;
    }

    private bool onMouse_bool;

    private void FixedUpdate()
    {
        // Unity returns the fixed timestep for Time.deltaTime inside FixedUpdate, so time_flo
        // counts physics time.
        time_flo += Time.deltaTime;

        //1秒までの時間は大きくしていく
        if (time_flo <= APPEARANCETIME)
        {
            // The scale equals elapsed seconds, growing from near 0 to 1 over the first second.
            ScaleChange(time_flo);
        }
        //1.0~1.9秒
        else if (time_flo > APPEARANCETIME && time_flo < DELAYTIME)
        {
            if (foundSE_bool == false)
            {             
                foundSE_aSource.Play();
                
                //!
                exclamationMark = Instantiate(ExclamationMark_obj, Vector3.zero, Quaternion.identity);
                exclamationMark.transform.parent = this.transform;

                Vector3 pos_vec = new Vector3(40, 40, 0);
                // The mark sits at local (40, 40) and is mirrored to x = -40 when the z rotation
                // is above 180.
                if (transform.localEulerAngles.z > 180)
                {
                    pos_vec.x = -40;
                }
               
                exclamationMark.transform.localPosition = pos_vec;
                exclamationMark.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);

                foundSE_bool = true;
            }
        }
        //2秒以降の時間は動かす
        else if (time_flo >= DELAYTIME && move_bool == true)
        {
            // The mark still exists only on the first moving step, so the smoke is created once
            // there.
            if (exclamationMark != null)
            {
                Destroy(exclamationMark);

                soilSmoke = Instantiate(soilSmokeParticle_obj, new Vector3(0, 0, 0), Quaternion.identity);
                soilSmoke.transform.parent = gameObject.transform;
                soilSmoke.transform.localScale = new Vector3(100, 100, 100);
                soilSmoke.transform.localPosition = new Vector3(0, -35, 0);
                soilSmoke.transform.localEulerAngles = new Vector3(0, 0, 180);

                soilSmoke.GetComponent<ParticleSystem>().Play();
            }
            

            Move(MOVESPEED_flo);
        }
        
        // This is tested on every step. When the distance is reached, Stop runs on each later
        // step.
        if (maxMoveDistance <= moveDistance)
        {
            move_bool = false;

            // The run sound and the smoke are stopped on the first stopping step, while the sound
            // is still playing.
            if (runAwaySE_aSource.isPlaying)
            {
                runAwaySE_aSource.Stop();
                soilSmoke.GetComponent<ParticleSystem>().Stop();
            }

            Stop();
        }

    }

    /// <summary>
    /// スケールを変更する関数
    /// </summary>
    /// <param name="f"></param>
    private void ScaleChange(float f)
    {
        transform.localScale = new Vector3(f, f, f);
    }

    /// <summary>
    /// 移動する関数
    /// 少しずつスピードを早くしていく
    /// </summary>
    /// <param name="speed"></param>
    private void Move(float speed)
    {
        //speedを上回るまで掛け続ける
        if (firstSpeed <= speed)
        {
            // The speed is multiplied only while it is at or below the cap, so the last step can
            // overshoot 3.0 slightly.
            firstSpeed *= MAGNIFICATION_PLUS;
        }

        if (!runAwaySE_aSource.isPlaying)
        {
            runAwaySE_aSource.Play();
        }       

        walkTime_flo += Time.deltaTime;
        // This adds a wobble of ±3 degrees; sin(t * 4π) has a 0.5 s period, which gives two swings
        // per second.
        walkRot_flo = Mathf.Sin(walkTime_flo * Mathf.PI * 4) * 3;
        Debug.Log("mathf : " + Mathf.Sin(walkTime_flo * Mathf.PI * 4).ToString("N2"));
        transform.localPosition += directionOfTravel_vec3 * firstSpeed;
        transform.localEulerAngles = new Vector3(localRot.x, localRot.y, localRot.z + walkRot_flo);
        
        // The object spawns at the parent's origin, so this distance equals how far it has
        // travelled.
        moveDistance = Mathf.Sqrt(Mathf.Pow(transform.localPosition.x, 2) + Mathf.Pow(transform.localPosition.y, 2));

        thisPosX.Add(transform.position.x);
        thisPosY.Add(transform.position.y);

        // Input.mousePosition is the pointer position in screen pixels, recorded as the gaze
        // sample.
        gazeX.Add(Input.mousePosition.x);
        gazeY.Add(Input.mousePosition.y);
    }

    /// <summary>
    /// 止まる関数
    /// 少しずつスピードを遅くしていき、完全に止まったら
    /// Animatorを起動して土から出ていたしっぽを引っ込めるように動かす
    /// </summary>
    private void Stop()
    {
        // The object keeps drifting while it slows. When the speed drops to 0.01 or below it is
        // set to 0, and the next call enters the else branch.
        if (firstSpeed > 0)
        {
            firstSpeed *= MAGNIFICATION_MINUS;
            
            //firstSpeedが0.01を下回ったら誤差を減らすため0に
            if (firstSpeed <= 0.01f)
            {
                firstSpeed = 0;
            }
        }
        else
        {
            firstSpeed = 0;

            // This is the only place the Animator is enabled; Start switched it off.
            anim.enabled = true;

            if (!digSE_aSource.isPlaying)
            {
                digSE_aSource.Play();
            }            

            anim.SetBool("GazeFollowObjectDestroy", true);
        }
        
        transform.localPosition += directionOfTravel_vec3 * firstSpeed;
    }

    /// <summary>
    /// 消えたことが分かった際に記録したデータを送る
    /// </summary>
    public void DestroyThisObject()
    {
        // The flag makes the data send at most once per object.
        if (calc_bool != true)
        {
            calculation.GetData(thisPosX, thisPosY, gazeX, gazeY, sendRot_int);
            calc_bool = true;
        }
         Destroy(gameObject);        
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        
    }      
}
