/*
 * Finds contours in the binary image and draws each one's bounding box onto the original image,
 * colored by how large the contour's area is compared with the frame. It then outlines the contour
 * with the largest bounding box in red and shows both images in windows.
 */
using System.Linq;
using OpenCvSharp;

namespace MyTestOpenCV3.Analyzer
{
    internal class AnalyzerTest
    {
        public void TestHitArea(ScanStatus.InputImage inputImage, RetrievalModes retrievalModes, ContourApproximationModes contourApproximationModes)
        {
            var binMat = inputImage.BinaryImage;
            var orgMat = inputImage.OriginalImage;
            // Thresholds scale with frame size: for a 1000x800 image middleSize is 50*40 = 2000
            // and largeSize is 200*160 = 32000 square pixels.
            double middleSize = binMat.Width * 0.05 * (binMat.Height * 0.05);
            double largeSize = binMat.Width * 0.2 * (binMat.Height * 0.2);
            var contours = binMat.FindContoursAsMat(retrievalModes, contourApproximationModes);
            // The list is sorted by bounding-box area, but the color is chosen by contour area, so
            // a large sparse box can still be drawn blue.
            contours.OrderByDescending(c => c.BoundingRect().Height * c.BoundingRect().Width).ToList()
                    .ForEach(c =>
                    {
                        var rect = c.BoundingRect();
                        var v = c.ContourArea();

                        if (v >= largeSize)
                        {
                            Cv2.Rectangle(orgMat, rect, Scalar.Green);
                        }
                        else if (v >= middleSize)
                        {
                            Cv2.Rectangle(orgMat, c.BoundingRect(), Scalar.Yellow);
                        }
                        else
                        {
                            Cv2.Rectangle(orgMat, c.BoundingRect(), Scalar.Blue);
                        }
                    });

            // Drawn last so it paints over the color this contour got in the loop above.
            var largest = contours.OrderByDescending(c => c.BoundingRect().Height * c.BoundingRect().Width).FirstOrDefault();
            if (largest != null)
            {
                Cv2.Rectangle(orgMat, largest.BoundingRect(), Scalar.Red);
            }
            Cv2.ImShow("binMat", binMat);
            Cv2.ImShow("orgMat", orgMat);
            // Each contour Mat is released once both windows have been shown.
            foreach (var c in contours) c.Dispose();
        }
    }
}
