/*
 * Keeps the live slash effects: Add places one at the center of a field cell, Update advances all
 * of them and drops finished ones, and Draw renders them.
 */
using System.Collections.Generic;

using DxLibDLL;

namespace ThreeSeven
{
    class ShavingBlockManager
    {
        private List<ShavingBlock> shavingBlockList = new List<ShavingBlock>();

        public bool Add(int x, int y)
        {
            int fldOrgX = 40;
            int fldOrgY = 100;

            // Field cell (2, 3) with BlkSiz 40 starts at (120, 220) and gets the center (140,
            // 240).
            int blkPosX = fldOrgX + x * GL.BlkSiz;
            int blkPosY = fldOrgY + y * GL.BlkSiz;
            int cx = blkPosX + GL.BlkSiz / 2;
            int cy = blkPosY + GL.BlkSiz / 2;

            shavingBlockList.Add(new ShavingBlock(cx, cy));

            return true;
        }

        public bool Update()
        {
            // Updating and removing run as separate passes, because removing from a List inside a
            // foreach over it throws.
            foreach (ShavingBlock sb in shavingBlockList )
            {
                sb.Update();
            }

            // Walking backwards keeps the indices of unvisited entries valid after a removal.
            for ( int i = shavingBlockList.Count - 1; i >= 0; i-- )
            {
                if (!shavingBlockList[i].Alive)
                {
                    shavingBlockList.Remove(shavingBlockList[i]);
                }
            }

            return true;
        }

        public bool Draw()
        {
            foreach( ShavingBlock sb in shavingBlockList )
            {
                sb.Draw();
            }

            return true;
        }
    }
}
