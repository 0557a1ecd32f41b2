/*
 * Shows a two-second start cue after Show is called. Update counts frames and turns the cue off
 * after 2 * GL.FPS of them. Draw shows "READY" for the first GL.FPS frames and " G O " for the
 * rest, each fading in over 8 frames and out over 8 frames.
 */
using System;

using DxLibDLL;

namespace ThreeSeven
{
    class Ready
    {
        private FontDrawer fd = FontDrawer.Instance;
        private bool enable;
        private int count;

        public bool Show()
        {
            enable = true;
            count = 0;
            return true;
        }

        public void Update()
        {
            count++;
            if (count >= GL.FPS * 2)
            {
                enable = false;
                count = 0;
            }
        }

        public void Draw()
        {
            if (!enable) { return; }

            int a;
            String message;
            int i;

            if (count < GL.FPS)
            {
                // Count 4 gives alpha 255 * 4 / 8 = 127; frames 8 to 51 draw in the opaque mode
                // left by the reset at the end.
                if (count < 8)
                {
                    // 徐々に表れる
                    a = 255 * count / 8;
                    DX.SetDrawBlendMode(DX.DX_BLENDMODE_ALPHA, a);
                }
                else if (count >= 52 && count < 60)
                {
                    int b;
                    // 徐々に消える
                    b = 255 * (8 - (count - 52)) / 8;
                    // Count 56 gives 255 * (8 - 4) / 8 = 127; the bounds 52 and 60 line up with
                    // the end of the phase only while GL.FPS is 60.
                    DX.SetDrawBlendMode(DX.DX_BLENDMODE_ALPHA, b);
                }
                message = "READY";
                for (i = 0; i < message.Length; i++)
                {
                    fd.Draw(50 + i * 36, 260, 0, message[i]);
                }
            }
            else
            {
                // cn restarts at 0 for the second phase, so the same fade thresholds apply.
                int cn = count - GL.FPS;
                if (cn < 8)
                {
                    // 徐々に表れる
                    a = 255 * cn / 8;
                    DX.SetDrawBlendMode(DX.DX_BLENDMODE_ALPHA, a);
                }
                else if (cn >= 52 && cn < 60)
                {
                    int b;
                    // 徐々に消える
                    b = 255 * (8 - (cn - 52)) / 8;
                    DX.SetDrawBlendMode(DX.DX_BLENDMODE_ALPHA, b);
                }
                message = " G O ";
                for (i = 0; i < message.Length; i++)
                {
                    fd.Draw(50 + i * 36, 260, 0, message[i]);
                }
            }

            DX.SetDrawBlendMode(DX.DX_BLENDMODE_NOBLEND, 0);
        }
    }
}
