/*
 * Holds shared game settings, such as the frame rate and pixel sizes, as public static ints that
 * any code can overwrite at run time.
 */
using DxLibDLL;

namespace ThreeSeven
{
    public class GL {
        public static int FPS = 60;
        public static int ScrX = 800;
        public static int ScrY = 600;
        public static int BlkSiz = 40;
        public static int BlkSizNx = 20;
        public static int BlkSizNx2 = 15;
        public static int FldX = 5;
        public static int FldY = 10;
    }
}
