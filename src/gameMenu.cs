/*
 * Blinks a text prompt. Update steps a counter that wraps every GL.FPS calls, and Draw fades the
 * text in over the first third of that cycle, leaves it unchanged through the middle third, then
 * fades it out over the last third.
 */
using System;

using DxLibDLL;

namespace ThreeSeven
{
    class GameMenu
    {
        private FontDrawer fd = FontDrawer.Instance;

        private int count;

        public void Update()
        {
            count++;
            if (count >= GL.FPS)
            {
                count = 0;
            }
        }

        public void Draw()
        {
            int a;

            if (count < GL.FPS / 3)
            {
                // 徐々に表れる
                a = 255 * count / (GL.FPS / 3);
                // With GL.FPS at 60 the fade-in covers counts 0 to 19, so count 10 gives alpha 255
                // * 10 / 20 = 127.
                DX.SetDrawBlendMode(DX.DX_BLENDMODE_ALPHA, a);
            }
            else if (count >= GL.FPS / 3 * 2)
            {
                int b;
                // 徐々に消える
                b = 255 * (GL.FPS / 3 - (count - GL.FPS / 3 * 2)) / (GL.FPS / 3);
                // Counts 40 to 59 step down from 255; count 50 gives 255 * (20 - 10) / 20 = 127.
                DX.SetDrawBlendMode(DX.DX_BLENDMODE_ALPHA, b);
            }

            String message = "PUSH ENTER";
            for (int i = 0; i < message.Length; i++)
            {
                fd.Draw(50 + i * 18, 240, 1, message[i] );
            }

            // Restores opaque drawing so the alpha does not carry into later draws; the middle
            // third sets no mode and relies on this reset.
            DX.SetDrawBlendMode(DX.DX_BLENDMODE_NOBLEND, 0);
        }
    }
}
