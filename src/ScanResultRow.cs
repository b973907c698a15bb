/*
 * Builds a grid row that shows a scan result next to the result before it. In video mode the row
 * shows frame counts and converts them to m:ss.ff times with the given fps. In screen capture mode
 * it shows segment and pass times instead. SetSegmentTime later rewrites the times on the held
 * result and refreshes the visible cells, but only outside video mode.
 */
using System;
using System.Windows.Forms;
using MyTestOpenCV3.Analyzer;

namespace MyTestOpenCV3
{
    public class ScanResultRow : DataGridViewRow
    {
        /// <summary>
        /// The previous result, or null for the first row, which changes how the split is computed.
        /// </summary>
        public ScanResult Prev;
        public ScanResult Src;
        readonly FloorInfoAnalyzer.ScanMode mode;

        /// <summary>
        /// CreateCells sizes the row from the view's columns, so the view needs at least seven
        /// columns in video mode and three otherwise.
        /// </summary>
        public ScanResultRow(ScanResult src, ScanResult prev, DataGridView view, int fps=1, FloorInfoAnalyzer.ScanMode mode = FloorInfoAnalyzer.ScanMode.SCREEN_CAPTURE)
        {
            Src = src;
            Prev = prev;
            this.mode = mode;
            CreateCells(view);
            Cells[0].Value = Src.FloorNumber;
            // A zero or negative fps becomes 1, which keeps the divisions below from running with
            // a divisor of zero.
            fps = fps <= 0 ? 1 : fps;
            switch (mode)
            {
                case FloorInfoAnalyzer.ScanMode.VIDEO_INPUT:
                    // Split frames are the difference between cumulative counts, so 1090 after
                    // 1000 gives 90. The first row uses its own count.
                    var splitFrame  = Prev != null ? Src.FrameCount - Prev.FrameCount : Src.FrameCount;
                    var passFrame   = Src.FrameCount;
                    // The replay position is the raw video frame minus the frames excluded for
                    // fades.
                    var replayFrame = Src.VideoFrameNo - Src.ExcludedFrameCount;
                    Cells[1].Value = splitFrame;
                    Cells[2].Value = passFrame;
                    Cells[3].Value = replayFrame;
                    // Cell 5 shows the split time and cell 4 shows the pass time, so the time
                    // columns do not follow the frame columns' order. For example, 90 frames at 30
                    // fps gives "0:03.00".
                    Cells[5].Value = TimeSpan.FromSeconds(splitFrame / (double)fps).ToString(@"m\:ss\.ff");
                    Cells[4].Value = TimeSpan.FromSeconds(passFrame / (double)fps).ToString(@"m\:ss\.ff");
                    Cells[6].Value = TimeSpan.FromSeconds(replayFrame / (double)fps).ToString(@"m\:ss\.ff");
                    break;
                case FloorInfoAnalyzer.ScanMode.SCREEN_CAPTURE:
                default:
                    Cells[1].Value = Src.SegmentTime?.ToString(@"m\:ss\.ff") ?? "--:--";
                    // A null PassTime makes the Hours test false and ToString yield null, so the
                    // cell shows "--:--". An hour or more switches to the h:mm:ss.ff format.
                    Cells[2].Value = (Src.PassTime?.Hours >= 1 ? Src.PassTime?.ToString(@"h\:mm\:ss\.ff") : Src.PassTime?.ToString(@"m\:ss\.ff")) ?? "--:--";
                    break;
            }

        }

        public void SetSegmentTime(TimeSpan time)
        {
            // The segment is the given time minus the result's own Time, so 5:00 against 4:10
            // stores 0:50. Both values are written before the mode check, so video rows still
            // update their data.
            Src.SegmentTime = time - Src.Time;
            Src.PassTime = time;
            // Video rows keep their frame counts in these cells.
            if (mode == FloorInfoAnalyzer.ScanMode.VIDEO_INPUT) return;
            Cells[1].Value = Src.SegmentTime?.ToString(@"m\:ss\.ff") ?? "--:--";
            Cells[2].Value = (Src.PassTime?.Hours >= 1 ? Src.PassTime?.ToString(@"h\:mm\:ss\.ff") : Src.PassTime?.ToString(@"m\:ss\.ff")) ?? "--:--";
        }

        public override string ToString()
        {
            return Src.ToString();
        }

        class Dummy : DataGridViewCell
        {

        }
    }
}
