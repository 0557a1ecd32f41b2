/*
 * Animates one short-lived slash effect at a fixed pixel point: Update steps it through six
 * frames, and Draw renders the current frame semi-transparent.
 */
using DxLibDLL;

namespace ThreeSeven
{
    class ShavingBlock
    {
        private bool alive;
        private int x;
        private int y;
        private int pat;
        private int count;

        public bool Alive { get { return alive; } }

        public ShavingBlock(int x, int y)
        {
            this.x = x;
            this.y = y;
            pat = 0;
            count = 0;
            alive = true;
        }

        public bool Update()
        {
            count++;

            // The first call only counts, so pattern 0 lasts through two updates; the seventh call
            // reaches pattern 6, marks the block dead and returns false.
            if ( count > 1 )
            {
                pat++;
                if ( pat >= 6 )
                {
                    alive = false;
                    return false;
                }
            }

            return true;
        }

        public bool Draw()
        {
            // Alpha 192 of 255 draws at about three-quarters opacity before drawing returns to
            // opaque.
            DX.SetDrawBlendMode(DX.DX_BLENDMODE_ALPHA, 192);
            ShavingBlockDrawer.Instance.Draw(x, y, pat);
            DX.SetDrawBlendMode(DX.DX_BLENDMODE_NOBLEND, 0);

            return true;
        }
    }
}
