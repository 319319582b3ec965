/*
 * Turns this object into a gaze target that is counted once the pointer rests on it long enough.
 * OnMouseOver and OnMouseExit set and clear mouseOver. While it is set, Update adds frame time,
 * records pointer positions after 0.2 s, shrinks the gaze circle, and at 1.2 s either starts the
 * destroy animation or calls Count. Count hands the object's screen position, the recorded
 * positions and its finding order to StaticVariableField_For_GazeTest and Calculation. Other
 * targets measure nothing until the FirstObject target has been counted, and that count also makes
 * each target hide its cover image.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OnThisObject : MonoBehaviour
{
    /// <summary>
    /// Index in OrderOfGazeList where Count stores this target's place in the finding order.
    /// </summary>
    public int ThisNum;
    /// <summary>
    /// When true, the target measures dwell without waiting for FirstObjectDestroyed, shows its two
    /// markers while not gazed at, and sets FirstObjectDestroyed when counted.
    /// </summary>
    public bool FirstObject;
    [SerializeField]
    private GameObject DisappearEffectObject;


    /// <summary>
    /// Set on each frame the pointer is over the collider, and cleared only by OnMouseExit.
    /// </summary>
    private bool mouseOver;
    private bool coverTrushed;
    /// <summary>
    /// Set once the destroy animation starts; OnMouseExit then keeps the recorded positions and the
    /// rotation instead of resetting them.
    /// </summary>
    private bool destroyAnimation;
    private float time;
    private float circleScale;
    private float rot;

    private const float STARTTIME = 0.1f;
    private const float GAZETIME = 1.0f;
    private const float ROTSPEED = 0.1f;
    private const float MAXTIME = STARTTIME + GAZETIME;

    private Camera mainCamera;

    private Calculation calculation;
    /// <summary>
    /// Pointer x and y are recorded on the same frames, so equal indexes in the two lists belong to
    /// one sample.
    /// </summary>
    private List<float> eyeX;
    private List<float> eyeY;

    private Image gazeCircle;
    private Image coverCircle;
    private Image targetMarker_1;
    private Image targetMarker_2;

    private Vector3 gazeCircleScale;
    private AudioSource correctSE;
    private Vector3 rotation;

    private Animator thisAnimator;
    private Collider thisCollider;

    // Start is called before the first frame update
    void Start()
    {
        mouseOver = false;
        coverTrushed = false;
        destroyAnimation = false;
        time = 0.0f;
        circleScale = 0.0f;
        rot = 0.0f;

        // Each lookup needs that object or child to exist under this exact name, or GetComponent
        // on the missing result throws.
        mainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
        calculation = GameObject.Find("ScriptObject").GetComponent<Calculation>();
        correctSE = GameObject.Find("CorrectSEObject").GetComponent<AudioSource>();
        gazeCircle = transform.Find("Canvas/GazeImage").GetComponent<Image>();
        coverCircle = transform.Find("Canvas/CoverImage").GetComponent<Image>();
        targetMarker_1 = transform.Find("Canvas/TargetMarker").GetComponent<Image>();
        targetMarker_2 = transform.Find("Canvas/TargetMarker_2").GetComponent<Image>();
        thisAnimator = GetComponent<Animator>();
        thisCollider = GetComponent<Collider>();
        gazeCircleScale = gazeCircle.transform.localScale;

        eyeX = new List<float>();
        eyeY = new List<float>();

        // Non-first targets start covered and without markers; the first target keeps its cover as
        // the scene set it.
        if (!FirstObject)
        {
            coverCircle.enabled = true;
            targetMarker_1.enabled = false;
            targetMarker_2.enabled = false;
        }
        else
        {
            targetMarker_1.enabled = true;
            targetMarker_2.enabled = true;
        }

        rotation = transform.eulerAngles;
    }

    // Update is called once per frame
    void Update()
    {
        // オブジェクトに視点がある場合
        if (mouseOver && StaticVariableField_For_GazeTest.GameStart)
        {
            if (StaticVariableField_For_GazeTest.FirstObjectDestroyed || FirstObject)
            {
                // 視点滞留時間の計測
                time += Time.deltaTime;
                // rot becomes 1.2 × rot + 0.02, so from 0 it goes 0.02, 0.044, 0.0728 and keeps
                // growing by a fifth each frame until it reaches the cap.
                rot += (rot + ROTSPEED) * 0.2f;
                if (rot >= 10)
                {
                    rot = 10;
                }
                Vector3 angle = transform.eulerAngles;

                if (time >= 0.2f)
                {
                    eyeX.Add(Input.mousePosition.x);
                    eyeY.Add(Input.mousePosition.y);
                    if (!gazeCircle.enabled)
                    {
                        gazeCircle.enabled = true;
                    }
                    if (FirstObject)
                    {
                        targetMarker_1.enabled = false;
                        targetMarker_2.enabled = false;
                    }

                    // The circle shrinks linearly from full size at 0.2 s to zero at 1.2 s; with a
                    // full scale of 1 and time 0.7, circleScale is 1 − 0.5 × 1 = 0.5.
                    circleScale = gazeCircleScale.x - (time - 0.2f) * gazeCircleScale.x;
                    gazeCircle.transform.localScale = new Vector3(circleScale, circleScale);

                    if (StaticVariableField_For_GazeTest.DestroyAnimationFlag)
                    {
                        //Rotate
                        transform.eulerAngles = new Vector3(angle.x, angle.y, angle.z + rot);
                    }

                    // 滞留時間が一定以上になると
                    if (time >= 1.2f)
                    {
                        time = 0.0f;
                        if (StaticVariableField_For_GazeTest.DestroyAnimationFlag)
                        {
                            // In the animated case this branch does not call Count; it only starts
                            // the Animator's Destroy state and disables the collider, so the
                            // pointer no longer raises mouse events on it.
                            thisAnimator.SetBool("Destroy", true);
                            thisCollider.enabled = false;
                            destroyAnimation = true;
                        }
                        // オブジェクトが消失
                        else
                        {
                            Count();
                        }
                    }
                }
            }
        }

        // Runs every frame whether or not the pointer is over the target; coverTrushed limits it
        // to a single pass.
        if (!coverTrushed && StaticVariableField_For_GazeTest.FirstObjectDestroyed)
        {
            coverCircle.enabled = false;
            coverTrushed = true;
        }
    }

    /// <summary>
    /// オブジェクトに視点が入ると
    /// </summary>
    private void OnMouseOver()
    {
        // オブジェクト表面上に視点があることを確認
        mouseOver = true;
    }
    /// <summary>
    /// オブジェクトの視点が外にでると
    /// </summary>
    private void OnMouseExit()
    {
        // 視点の滞留時間計測を終了
        mouseOver = false;
        // Once the destroy animation has begun, the samples are kept and the rotation is not
        // snapped back.
        if (!destroyAnimation)
        {
            eyeX = new List<float>();
            eyeY = new List<float>();
            rot = 0.0f;
            transform.eulerAngles = rotation;

            if(FirstObject)
            {
                targetMarker_1.enabled = true;
                targetMarker_2.enabled = true;
            }
        }
        
        // 滞留時間をリセット
        gazeCircle.transform.localScale = gazeCircleScale;
        gazeCircle.enabled = false;
        time = 0.0f;
    }

    public void Count()
    {
        Debug.Log("Count!!!");
        // Stores the target's centre in screen pixels, the same space as the recorded pointer
        // positions.
        StaticVariableField_For_GazeTest.ObjectPos.Add(mainCamera.WorldToScreenPoint(GetComponent<Transform>().position));
        calculation.GetObjectGazeData(eyeX, eyeY);
        correctSE.Play();
        // The finding order is stored as 1-based text: with ObjectCount at 2, the slot at ThisNum
        // gets "3".
        StaticVariableField_For_GazeTest.OrderOfGazeList[ThisNum] = (StaticVariableField_For_GazeTest.ObjectCount + 1).ToString();

        if (FirstObject)
        {
            StaticVariableField_For_GazeTest.FirstObjectDestroyed = true;
        }

        if (!StaticVariableField_For_GazeTest.DestroyAnimationFlag)
        {
            // Destroy only takes effect at the end of the frame, so the ObjectCount increment
            // below still runs.
            DestroythisObject();
        }
        StaticVariableField_For_GazeTest.ObjectCount++;
    }

    /// <summary>
    /// オブジェクトを消去
    /// </summary>
    public void DestroythisObject()
    {
        // 破裂エフェクトのインスタンス
        if (StaticVariableField_For_GazeTest.DestroyAnimationFlag)
        {
            // The burst effect appears only when the animation option is on.
            Instantiate(DisappearEffectObject, transform.position, Quaternion.identity);
        }
        Destroy(this.gameObject);
    }
}
