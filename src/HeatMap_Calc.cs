using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

namespace HeatMap_Calc
{
    /// <summary>
    /// 視線データから画像を作るクラス
    /// Runs on GazeView's worker thread, so it draws with System.Drawing and not with the engine.
    /// Each call writes one PNG of resolution[0] x resolution[1] pixels into .\YOUR_RECORD\.
    /// </summary>
    public class Calc_Class
    {
        private const string DirectoryName = ".\\YOUR_RECORD\\";

        /// <summary>
        /// pos holds gaze samples in screen pixels with the origin at the bottom left; only the
        /// first count are used. The flag that is set picks the image: heatMap gives the density
        /// of the samples, each spread over radius pixels (playDate_HM.png); line the gaze path
        /// through the samples in order (playDate_Line.png); point a dot per sample
        /// (playDate_GP.png). suffix is added after playDate in the file name.
        /// </summary>
        public void Calc(int[,] pos, int[] resolution, int count, int radius, bool heatMap, bool line, bool point, string playDate, string suffix)
        {
            int width = resolution[0];
            int height = resolution[1];
            count = Math.Min(count, pos.GetLength(0));

            using (Bitmap bmp = new Bitmap(width, height, PixelFormat.Format32bppArgb))
            {
                string kind;
                if (heatMap)
                {
                    DrawHeatMap(bmp, pos, count, radius);
                    kind = "_HM.png";
                }
                else if (line)
                {
                    DrawLine(bmp, pos, count);
                    kind = "_Line.png";
                }
                else if (point)
                {
                    DrawPoint(bmp, pos, count);
                    kind = "_GP.png";
                }
                else
                {
                    return;
                }

                Directory.CreateDirectory(DirectoryName);
                using (FileStream fs = new FileStream(DirectoryName + playDate + suffix + kind, FileMode.Create))
                {
                    bmp.Save(fs, ImageFormat.Png);
                }
            }
        }

        /// <summary>
        /// 密度を色で表す。Each sample adds a cone of height 1 and the given radius; the density is
        /// then scaled by its maximum and coloured from blue (low) through green and yellow to red.
        /// </summary>
        private void DrawHeatMap(Bitmap bmp, int[,] pos, int count, int radius)
        {
            int width = bmp.Width;
            int height = bmp.Height;
            float[] density = new float[width * height];
            float max = 0f;

            for (int i = 0; i < count; i++)
            {
                int cx = pos[i, 0];
                int cy = height - 1 - pos[i, 1];
                for (int y = Math.Max(0, cy - radius); y <= Math.Min(height - 1, cy + radius); y++)
                {
                    for (int x = Math.Max(0, cx - radius); x <= Math.Min(width - 1, cx + radius); x++)
                    {
                        float d = (float)Math.Sqrt((x - cx) * (x - cx) + (y - cy) * (y - cy));
                        if (d >= radius)
                        {
                            continue;
                        }
                        density[y * width + x] += 1f - d / radius;
                        max = Math.Max(max, density[y * width + x]);
                    }
                }
            }

            int[] argb = new int[width * height];
            for (int i = 0; i < argb.Length; i++)
            {
                if (density[i] <= 0f)
                {
                    continue;
                }
                argb[i] = HeatColor(density[i] / max).ToArgb();
            }

            BitmapData data = bmp.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
            for (int y = 0; y < height; y++)
            {
                Marshal.Copy(argb, y * width, data.Scan0 + y * data.Stride, width);
            }
            bmp.UnlockBits(data);
        }

        /// <summary>
        /// 0 to 1 を 青→緑→黄→赤 に。Alpha grows with the value, so thin areas stay see-through.
        /// </summary>
        private Color HeatColor(float v)
        {
            float r, g, b;
            if (v < 1f / 3f)
            {
                r = 0f;
                g = v * 3f;
                b = 1f - v * 3f;
            }
            else if (v < 2f / 3f)
            {
                r = (v - 1f / 3f) * 3f;
                g = 1f;
                b = 0f;
            }
            else
            {
                r = 1f;
                g = 1f - (v - 2f / 3f) * 3f;
                b = 0f;
            }
            int a = (int)(64 + 191 * v);
            return Color.FromArgb(a, (int)(r * 255), (int)(g * 255), (int)(b * 255));
        }

        /// <summary>
        /// 視線の軌跡を順番に線で結ぶ
        /// </summary>
        private void DrawLine(Bitmap bmp, int[,] pos, int count)
        {
            if (count < 2)
            {
                return;
            }
            Point[] points = new Point[count];
            for (int i = 0; i < count; i++)
            {
                points[i] = new Point(pos[i, 0], bmp.Height - 1 - pos[i, 1]);
            }
            using (Graphics g = Graphics.FromImage(bmp))
            using (Pen pen = new Pen(Color.Red, 3f))
            {
                g.DrawLines(pen, points);
            }
        }

        /// <summary>
        /// 視線の位置を点で描く
        /// </summary>
        private void DrawPoint(Bitmap bmp, int[,] pos, int count)
        {
            using (Graphics g = Graphics.FromImage(bmp))
            using (Brush brush = new SolidBrush(Color.Blue))
            {
                for (int i = 0; i < count; i++)
                {
                    g.FillEllipse(brush, pos[i, 0] - 4, bmp.Height - 1 - pos[i, 1] - 4, 8, 8);
                }
            }
        }
    }
}
