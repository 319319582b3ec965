/*
 * Sets the Animator bool "OverMouse" true when the pointer enters this object and false when it
 * leaves. Start first takes the Animator from the same GameObject, then switches both it and this
 * component off.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// ボタンに触れた際の実装を手助けするためのスクリプト
/// </summary>
public class ButtonAnimation : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    private Animator anim;

    private void Start()
    {
        anim = GetComponent<Animator>();
        anim.enabled = false;

        this.enabled = false;
    }

    private void Update()
    {

    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        anim.SetBool("OverMouse", true);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        anim.SetBool("OverMouse", false);
    }
}
