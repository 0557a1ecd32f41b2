using DxLibDLL;

namespace ThreeSeven
{
    /// <summary>
    /// Draws blocks numbered 1 to 7. Init must succeed before Draw so the handle array is filled.
    /// </summary>
    class BlockDrawer
    {
        private static BlockDrawer instance = new BlockDrawer();
        private string blkDir = "image";
        private string blkFile = "Block.png";
        private int[] blkHandle = new int[7];

        public static BlockDrawer Instance { get { return instance; } }

        private BlockDrawer() { }

        public bool Init()
        {
            int ret;
            // Seven cells of GL.BlkSiz in one row, one for each number.
            ret = DX.LoadDivGraph(blkDir + "\\" + blkFile,
                7, 7, 1, GL.BlkSiz, GL.BlkSiz, out blkHandle[0]);
            if (ret == -1)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The field's origin is pixel 40,100, the one ShavingBlockManager uses.
        /// </summary>
        public void Draw(int x, int y, int data)
        {
            DX.DrawGraph(40 + x * GL.BlkSiz, 100 + y * GL.BlkSiz, blkHandle[data - 1], 1);
        }

        /// <summary>
        /// The landing preview, see-through.
        /// </summary>
        public void DrawH(int x, int y, int data)
        {
            DX.SetDrawBlendMode(DX.DX_BLENDMODE_ALPHA, 96);
            Draw(x, y, data);
            DX.SetDrawBlendMode(DX.DX_BLENDMODE_NOBLEND, 0);
        }

        public void DrawNext(int x, int y, int data, int rotateRule)
        {
            DrawSmall(85, 60, GL.BlkSizNx, x, y, data, rotateRule);
        }

        /// <summary>
        /// i is 0 for the piece after next and 1 for the one after that, side by side.
        /// </summary>
        public void DrawNext2(int x, int y, int data, int rotateRule, int i)
        {
            DrawSmall(155 + i * 55, 60, GL.BlkSizNx2, x, y, data, rotateRule);
        }

        /// <summary>
        /// Centres the piece on cx, cy in the frame above the field. The I and the square are half a
        /// cell wider than the others, and the I half a cell lower.
        /// </summary>
        private void DrawSmall(int cx, int cy, int size, int x, int y, int data, int rotateRule)
        {
            int px = cx - size / 2 + x * size;
            int py = cy + y * size;
            if (rotateRule == Piece.RotateRule_ONE || rotateRule == Piece.RotateRule_NONE)
            {
                px -= size / 2;
            }
            if (rotateRule == Piece.RotateRule_ONE)
            {
                py -= size / 2;
            }
            DX.DrawExtendGraph(px, py, px + size, py + size, blkHandle[data - 1], 1);
        }
    }
}
