/*
 * Holds a target window, a rectangle within it and the window size that is expected.
 */
using System.Drawing;

namespace MyTestOpenCV3
{
    public class ScanAreaInfo
    {
        public TargetWindowManager.WindowDetail Window { get; set; }
        public Rectangle Rect { get; set; }
        public Size ExpectWindowSize { get; set; }
        
    }
}
