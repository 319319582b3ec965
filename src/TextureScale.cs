/*
 * Resizes a texture in place by bilinear sampling. Every old pixel is read first, each new pixel
 * maps back to a fractional source position and blends the four pixels around it, and the array is
 * written back after Resize.
 */
using UnityEngine;

/// <summary>
/// テクスチャの拡大縮小
/// </summary>
public static class TextureScale
{
    /// <summary>
    /// Resizes the texture in place to width x height, each new pixel sampled bilinearly from the
    /// old ones.
    /// </summary>
    public static void Bilinear(Texture2D tex, int width, int height)
    {
        Color[] src = tex.GetPixels();
        int srcWidth = tex.width;
        int srcHeight = tex.height;
        Color[] dst = new Color[width * height];
        // The ratios map first to first and last to last. Going from 4 columns to 7 gives 0.5, so
        // x = 3 samples halfway between columns 1 and 2. A size of 1 gives 0 and samples column 0.
        float ratioX = width > 1 ? (srcWidth - 1f) / (width - 1f) : 0f;
        float ratioY = height > 1 ? (srcHeight - 1f) / (height - 1f) : 0f;

        for (int y = 0; y < height; y++)
        {
            float sy = y * ratioY;
            int y0 = (int)sy;
            int y1 = Mathf.Min(y0 + 1, srcHeight - 1);
            float fy = sy - y0;
            for (int x = 0; x < width; x++)
            {
                float sx = x * ratioX;
                int x0 = (int)sx;
                int x1 = Mathf.Min(x0 + 1, srcWidth - 1);
                float fx = sx - x0;
                Color top = Color.Lerp(src[y1 * srcWidth + x0], src[y1 * srcWidth + x1], fx);
                Color bottom = Color.Lerp(src[y0 * srcWidth + x0], src[y0 * srcWidth + x1], fx);
                dst[y * width + x] = Color.Lerp(bottom, top, fy);
            }
        }

        tex.Resize(width, height);
        tex.SetPixels(dst);
        tex.Apply();
    }
}
