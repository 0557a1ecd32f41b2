/*
 * Singleton that loads a six-frame slash sheet and draws a chosen frame centered on a point.
 */
using DxLibDLL;

namespace ThreeSeven
{
    class ShavingBlockDrawer
    {
        private static ShavingBlockDrawer instance = new ShavingBlockDrawer();
        private string blkDir = "image";
        private string blkFile = "slash6.png";
        private int[] blkHandle = new int[6];

        public static ShavingBlockDrawer Instance { get { return instance; } }

        private ShavingBlockDrawer() { }

        public bool Init()
        {
            int ret;
            // Six cells of 108 by 108 pixels, three across and two down; a return of -1 means the
            // load failed.
            ret = DX.LoadDivGraph(blkDir + "\\" + blkFile,
                6, 3, 2, 108, 108, out blkHandle[0]);
            if (ret == -1)
            {
                return false;
            }
            return true;
        }

        public void Draw(int x, int y, int kind)
        {
            // Subtracts half of the 108-pixel cell so that x, y becomes the image center.
            int nx = x - 54;
            int ny = y - 54;

            // kind % 6 wraps values above 5 back into the six frames.
            DX.DrawGraph(nx, ny, blkHandle[kind % 6], 1);
        }
    }
}
