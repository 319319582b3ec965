/*
 * Moves a UI element side to side forever around its starting local x, following a linear curve
 * from +20 to -20 over each second and then jumping back to +20.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HoppingArrow : MonoBehaviour
{
    RectTransform rt;
    // Start is called before the first frame update
    void Start()
    {
        rt = GetComponent<RectTransform>();
        StartCoroutine(Hopping_Coroutine());
    }

    private IEnumerator Hopping_Coroutine()
    {
        Vector3 pos = rt.transform.localPosition;
        AnimationCurve anim = new AnimationCurve(
            new Keyframe(0f, 20f),
            new Keyframe(1f, -20f)
        );
        float time = 0f;

        while (true)
        {
            time += Time.deltaTime;
            rt.transform.localPosition = new Vector3(pos.x + anim.Evaluate(time), pos.y, pos.z);
            // On the frame where time passes 1, the curve returns its clamped end value of -20
            // before the reset.
            if (time > 1f) time = 0f;

            yield return null;
        }
    }
}
