// A stand-in for DxLib, the native Windows game library that cannot run here. It is not DxLib:
// it gives only the members the game calls, written from their callers, on Windows Forms and
// System.Drawing: one window with a back buffer, pictures, fonts and the keyboard.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace DxLibDLL
{
    public static partial class DX
    {
        /// <summary>
        /// Four bytes in b, g, r, a order, the colour that VERTEX2D and its neighbours hold.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct COLOR_U8
        {
            [FieldOffset(0)]
            public byte b;
            [FieldOffset(1)]
            public byte g;
            [FieldOffset(2)]
            public byte r;
            [FieldOffset(3)]
            public byte a;
        }

        public const int TRUE = 1;
        public const int DX_SCREEN_BACK = -2;
        public const int DX_BLENDMODE_NOBLEND = 0;
        public const int DX_BLENDMODE_ALPHA = 1;
        public const int DX_FONTTYPE_ANTIALIASING_EDGE = 18;
        public const int KEY_INPUT_RETURN = (int)Keys.Return;
        public const int KEY_INPUT_ESCAPE = (int)Keys.Escape;
        public const int KEY_INPUT_LEFT = (int)Keys.Left;
        public const int KEY_INPUT_RIGHT = (int)Keys.Right;
        public const int KEY_INPUT_DOWN = (int)Keys.Down;
        public const int KEY_INPUT_Z = (int)Keys.Z;
        public const int KEY_INPUT_X = (int)Keys.X;

        private static Size screenSize = new Size(640, 480);
        private static Form window;
        private static Bitmap screen;
        private static Graphics screenGraphics;
        private static long nextFlip;
        private static bool[] keyDown = new bool[256];
        private static List<Bitmap> graphs = new List<Bitmap>();
        private static List<Font> fonts = new List<Font>();
        private static int blendAlpha = 255;
        private static float[] bright = { 1, 1, 1 };

        /// <summary>
        /// The stand-in always opens a window.
        /// </summary>
        public static int ChangeWindowMode(int flag)
        {
            return 0;
        }

        public static int SetGraphMode(int sizeX, int sizeY, int colorBitDepth)
        {
            screenSize = new Size(sizeX, sizeY);
            return 0;
        }

        public static int DxLib_Init()
        {
            window = new Form();
            window.ClientSize = screenSize;
            window.FormBorderStyle = FormBorderStyle.FixedSingle;
            window.Text = Application.ProductName;
            window.KeyDown += (sender, e) => keyDown[(int)e.KeyCode & 0xFF] = true;
            window.KeyUp += (sender, e) => keyDown[(int)e.KeyCode & 0xFF] = false;
            screen = new Bitmap(screenSize.Width, screenSize.Height);
            screenGraphics = Graphics.FromImage(screen);
            window.Show();
            return 0;
        }

        public static int DxLib_End()
        {
            window.Dispose();
            return 0;
        }

        /// <summary>
        /// The stand-in always draws to its back buffer, which ScreenFlip shows.
        /// </summary>
        public static int SetDrawScreen(int drawScreen)
        {
            return 0;
        }

        /// <summary>
        /// Answers -1 once the window has been closed.
        /// </summary>
        public static int ProcessMessage()
        {
            Application.DoEvents();
            return window.IsDisposed ? -1 : 0;
        }

        public static int ClearDrawScreen()
        {
            screenGraphics.Clear(Color.Black);
            return 0;
        }

        /// <summary>
        /// Shows the back buffer, then waits out the rest of the frame so the game runs at GL.FPS.
        /// </summary>
        public static int ScreenFlip()
        {
            if (!window.IsDisposed)
            {
                using (Graphics windowGraphics = window.CreateGraphics())
                {
                    windowGraphics.DrawImageUnscaled(screen, 0, 0);
                }
            }
            nextFlip += Stopwatch.Frequency / ThreeSeven.GL.FPS;
            long wait = (nextFlip - Stopwatch.GetTimestamp()) * 1000 / Stopwatch.Frequency;
            if (wait > 0)
            {
                Thread.Sleep((int)wait);
            }
            else
            {
                nextFlip = Stopwatch.GetTimestamp();
            }
            return 0;
        }

        public static int CheckHitKey(int keyCode)
        {
            return keyDown[keyCode] ? 1 : 0;
        }

        /// <summary>
        /// Paths are written with backslashes. Answers -1 when the file can't be loaded.
        /// </summary>
        public static int LoadGraph(string fileName)
        {
            try
            {
                graphs.Add(new Bitmap(fileName.Replace('\\', Path.DirectorySeparatorChar)));
            }
            catch (Exception)
            {
                return -1;
            }
            return graphs.Count - 1;
        }

        /// <summary>
        /// Cuts the picture into allNum cells, xNum across, and writes their handles from handleBuf
        /// onward: the caller passes the first element of an array of allNum handles.
        /// </summary>
        public static unsafe int LoadDivGraph(string fileName, int allNum, int xNum, int yNum,
            int xSize, int ySize, out int handleBuf)
        {
            handleBuf = -1;
            int sheet = LoadGraph(fileName);
            if (sheet == -1)
            {
                return -1;
            }
            fixed (int* handles = &handleBuf)
            {
                for (int i = 0; i < allNum; i++)
                {
                    Rectangle cell = new Rectangle(i % xNum * xSize, i / xNum * ySize, xSize, ySize);
                    graphs.Add(graphs[sheet].Clone(cell, PixelFormat.Format32bppArgb));
                    handles[i] = graphs.Count - 1;
                }
            }
            DeleteGraph(sheet);
            return 0;
        }

        public static int DeleteGraph(int grHandle)
        {
            if (grHandle >= 0 && grHandle < graphs.Count)
            {
                graphs[grHandle] = null;
            }
            return 0;
        }

        public static int DrawGraph(int x, int y, int grHandle, int transFlag)
        {
            Bitmap graph = graphs[grHandle];
            DrawPicture(graph, new Rectangle(x, y, graph.Width, graph.Height), transFlag);
            return 0;
        }

        public static int DrawExtendGraph(int x1, int y1, int x2, int y2, int grHandle, int transFlag)
        {
            DrawPicture(graphs[grHandle], Rectangle.FromLTRB(x1, y1, x2, y2), transFlag);
            return 0;
        }

        /// <summary>
        /// ALPHA draws at blendParam of 255, a value outside 0 to 255 as the nearest end.
        /// </summary>
        public static int SetDrawBlendMode(int blendMode, int blendParam)
        {
            blendAlpha = blendMode == DX_BLENDMODE_NOBLEND ? 255 : Math.Max(0, Math.Min(255, blendParam));
            return 0;
        }

        public static int SetDrawBright(int redBright, int greenBright, int blueBright)
        {
            bright = new float[] { redBright / 255f, greenBright / 255f, blueBright / 255f };
            return 0;
        }

        /// <summary>
        /// Draws with the brightness and blending set. Without transFlag the picture's own alpha is
        /// dropped.
        /// </summary>
        private static void DrawPicture(Bitmap picture, Rectangle to, int transFlag)
        {
            if (blendAlpha == 255 && bright[0] == 1 && bright[1] == 1 && bright[2] == 1
                && (transFlag != 0 || !Image.IsAlphaPixelFormat(picture.PixelFormat)))
            {
                screenGraphics.DrawImage(picture, to);
                return;
            }
            ColorMatrix matrix = new ColorMatrix();
            matrix.Matrix00 = bright[0];
            matrix.Matrix11 = bright[1];
            matrix.Matrix22 = bright[2];
            matrix.Matrix33 = transFlag != 0 ? blendAlpha / 255f : 0;
            matrix.Matrix43 = transFlag != 0 ? 0 : blendAlpha / 255f;
            using (ImageAttributes attributes = new ImageAttributes())
            {
                attributes.SetColorMatrix(matrix);
                screenGraphics.DrawImage(picture, to, 0, 0, picture.Width, picture.Height,
                    GraphicsUnit.Pixel, attributes);
            }
        }

        /// <summary>
        /// A null name is the default font. Size is in pixels.
        /// </summary>
        public static int CreateFontToHandle(string fontName, int size, int thick, int fontType)
        {
            fonts.Add(new Font(fontName ?? FontFamily.GenericSansSerif.Name, size, GraphicsUnit.Pixel));
            return fonts.Count - 1;
        }

        /// <summary>
        /// color is 0xRRGGBB.
        /// </summary>
        public static int DrawStringToHandle(int x, int y, string text, uint color, int fontHandle)
        {
            using (SolidBrush brush = new SolidBrush(Color.FromArgb((int)(0xFF000000 | color))))
            {
                screenGraphics.DrawString(text, fonts[fontHandle], brush, x, y);
            }
            return 0;
        }

        public static int DeleteFontToHandle(int fontHandle)
        {
            fonts[fontHandle] = null;
            return 0;
        }
    }
}
