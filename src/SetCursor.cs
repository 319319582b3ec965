/*
 * Builds a software mouse cursor sized to the screen. On Start it scales the cursor texture to a
 * square one twentieth of Screen.width, stores it in the static CursorImage, and passes it to
 * Cursor.SetCursor with the hotspot at its centre. The static fields share the prepared texture
 * across instances, and AwakeBool and CursorSet decide whether the resize and the cursor call run.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class SetCursor : MonoBehaviour
{
    public static bool AwakeBool = false;
    public static bool CursorSet = false;
    public static Texture2D CursorImage;

    //カーソルの画像を格納する
    [SerializeField] private Texture2D cursorImage;

    //画像のアルファ値を弄れないので、弄ったもの用とは別の画像を入れておく
    [SerializeField] private Texture2D originCursorImage;
    private void Start()
    {
        if(!AwakeBool)
        {
            screenWidth = Screen.width;
            // Example: a 1920-pixel-wide screen gives 96, so the cursor is resized to 96 by 96.
            resizeScale = (int)(screenWidth / 20);

            if(cursorImage.height != resizeScale)
            {
                if(cursorImage.height > resizeScale)
                {
                    TextureScale.Bilinear(cursorImage, resizeScale, resizeScale);
                    CursorImage = cursorImage;
                }
                else if(cursorImage.height < resizeScale)
                {
                    //拡大した際にアーチファクトが発生するので、それを防ぐために元の画像を再度リサイズしてから拡大
                    cursorImage = originCursorImage;

                    Texture2D copyTex = new Texture2D(originCursorImage.width,originCursorImage.height,TextureFormat.ARGB32,false);
                    texColor = new List<Color>();

                    // Copies every pixel of originCursorImage row by row into a new ARGB32
                    // texture. The list is filled with x varying fastest, so index j + width * i
                    // addresses pixel (j, i). Apply uploads the pixels before the copy is scaled
                    // up.
                    for(int i = 0; i < originCursorImage.height;++i)
                    {
                        for(int j = 0; j < originCursorImage.width;++j)
                        {
                            texColor.Add(originCursorImage.GetPixel(j,i));
                        }
                    }
                    for(int i = 0; i < originCursorImage.height;++i)
                    {
                        for(int j = 0; j < originCursorImage.width;++j)
                        {
                            copyTex.SetPixel(j,i,texColor[j + originCursorImage.width * i]);
                        }
                    }
                    copyTex.Apply();

                    TextureScale.Bilinear(copyTex, resizeScale, resizeScale);
                    CursorImage = copyTex;

                    Debug.Log("CursorImageCreate");
                }
            }
            else
            {
                CursorImage = cursorImage;
                Debug.Log("CursorImage");
            }
            
            Debug.Log("CursorSet");
        }


        if(CursorImage != null && !CursorSet)
        {
            // Both coordinates use the height, so the hotspot is the exact centre only for a
            // square image.
            hotSpot = new Vector2(CursorImage.height/2,CursorImage.height/2);
            Cursor.SetCursor(CursorImage,hotSpot,CursorMode.ForceSoftware);
            Debug.Log("Cursor Set.");
        }
    }

    private void Update()
    {

    }

    private int resizeScale;
    private float screenWidth;
    private Vector2 hotSpot;
    List<Color> texColor;
}
