/*
 * Loads a font sheet once into a singleton and draws single printable ASCII characters in one of
 * three styles.
 */
using DxLibDLL;

namespace ThreeSeven
{
    class FontDrawer
    {
        private static FontDrawer instance = new FontDrawer();
        private string fntDir = "image";
        private string fntFile = "Font.png";
        private int[] fntHandle = new int[16 * 6 * 3];

        public static FontDrawer Instance { get { return instance; } }

        private FontDrawer() { }

        public bool Init()
        {
            int ret;
            // Cuts the image into 288 cells of 40 by 40 pixels, 16 across and 18 down, and writes
            // consecutive handles from fntHandle[0]; a return of -1 means the load failed.
            ret = DX.LoadDivGraph(fntDir + "\\" + fntFile,
                16*6*3, 16, 18, 40, 40, out fntHandle[0]);
            if (ret == -1)
            {
                return false;
            }
            return true;
        }

        public void Draw(int x, int y, int kind, int c)
        {
            if (c < 32) { return; }
            if (c > 127) { return; }
            // Each style holds 96 cells for codes 32 to 127, so kind 1 with 'A' (65) picks cell 96
            // + 33 = 129.
            DX.DrawGraph(x, y, fntHandle[kind%3*96 + (c - 32)], 1);
        }
    }
}
