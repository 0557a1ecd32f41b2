/*
 * Counts elapsed frames and draws them as a minutes, seconds and hundredths clock with a "Time"
 * label. Start zeroes the counter and Perform adds one frame per call. Draw converts the count at
 * a fixed 60 frames per second and does not read GL.FPS.
 */
using DxLibDLL;

namespace ThreeSeven
{
    class TimeDisplay
    {
        private FontDrawer fd = FontDrawer.Instance;
        private int frame;

        public bool Init()
        {
            return true;
        }

        public void Draw()
        {
            int SS = 60;
            // frame is converted to milliseconds, which fits in an int only up to 2147483 frames.
            // Frame 3725 gives 62083 ms: min 1, sec 2 and msec 8 (in hundredths by then), shown as
            // 01:02:08.
            int msec = frame * 1000 / SS;
            int min = msec / (1000 * SS);
            msec -= min * SS * 1000;
            int sec = msec / 1000;
            msec -= sec * 1000;
            // Drops the last digit of the leftover milliseconds to keep hundredths.
            msec /= 10;

            int xx = 260;
            int yy = 460;
            // Adding a digit from 0 to 9 to '0' gives its character code, which is drawn in style
            // 1.
            fd.Draw(xx, yy, 1, '0' + min / 10);
            xx += 18;
            fd.Draw(xx, yy, 1, '0' + min % 10);
            xx += 14;
            // Colons sit 4 pixels higher with 14-pixel gaps, narrower than the 18-pixel step
            // between digits.
            fd.Draw(xx, yy - 4, 1, ':');
            xx += 14;
            fd.Draw(xx, yy, 1, '0' + sec / 10);
            xx += 18;
            fd.Draw(xx, yy, 1, '0' + sec % 10);
            xx += 14;
            fd.Draw(xx, yy - 4, 1, ':');
            xx += 14;
            fd.Draw(xx, yy, 1, '0' + msec / 10);
            xx += 18;
            fd.Draw(xx, yy, 1, '0' + msec % 10);

            // The label uses style 2 with hand-spaced x positions.
            fd.Draw(254, 440, 2, 'T');
            fd.Draw(264, 440, 2, 'i');
            fd.Draw(274, 440, 2, 'm');
            fd.Draw(286, 440, 2, 'e');
        }

        public void Start()
        {
            frame = 0;
        }

        public void Perform()
        {
            frame++;
        }
    }
}
