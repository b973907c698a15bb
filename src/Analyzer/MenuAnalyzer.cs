/*
 * Identifies which menu screen an image shows. It thresholds the image, cuts out the bounding box
 * of the largest outer contour, and template-matches that region against each candidate template.
 * Each template is resized to the region and thresholded the same way as the image, so both sides
 * are compared in the same binary form. The best-scoring template comes back with its score and
 * the region's rectangle, and is marked accepted when the score reaches the caller's threshold.
 */
using System.Collections.Generic;
using System.Drawing;
using OpenCvSharp;
using Bitmap = System.Drawing.Bitmap;
using OpenCvSharp.Extensions;
using MyTestOpenCV3.Properties;
using MyTestOpenCV3.Extentions;
using System.Linq;

namespace MyTestOpenCV3.Analyzer
{
    public class MenuAnalyzer : ImageAnalyzerBase
    {

        /// <summary>
        /// Rect is the one region every template was matched in, so it is the same whichever
        /// template wins.
        /// </summary>
        public class MenuAnalyzerResult
        {
            public MenuTemplate Template { get; set; }
            public Rect Rect { get; set; }
            public OpenCvSharp.Point Point { get; set; }
            public double MatchRate { get; set; }
            public bool Result { get; set; }
        }

        /// <summary>
        /// Default candidates for the one-argument overload; list order does not decide the winner
        /// because results are sorted by score.
        /// </summary>
        public static readonly List<MenuTemplate> MAIN_MENU_TEMPLATE_LIST
            = new List<MenuTemplate> {
                new MenuTemplate{Name="メニュー（新規）", Template = Resources.menu_new},
                new MenuTemplate{Name="メニュー（空き有）",Template = Resources.menu_has_empty},
                new MenuTemplate{Name="メニュー（空き無）",Template = Resources.menu_full},
        };

        public MenuAnalyzer(float dpiX, float dpiY) : base(dpiX, dpiY)
        {
        }

        public MenuAnalyzerResult MatchTemplate(System.Drawing.Bitmap image,double acceptValue = 0.6)
        {
            return MatchTemplate(image, MAIN_MENU_TEMPLATE_LIST, acceptValue);
        }

        public MenuAnalyzerResult MatchTemplate(System.Drawing.Bitmap image, List<MenuTemplate> templates, double acceptValue)
        {
            using (Bitmap bmp = GetImage(image))
            using (Mat clipMat = BitmapConverter.ToMat(bmp))
            using (Mat grayMat = clipMat.CvtColor(ColorConversionCodes.RGBA2GRAY))
            using (Mat thresholdMat = grayMat.Threshold(ThresholdValue, 255, ThresholdType))
            {

                // External retrieval keeps only outermost contours, so shapes nested inside the
                // menu do not compete to be the candidate.
                Mat<OpenCvSharp.Point>[] contours = thresholdMat.FindContoursAsMat(OpenCvSharp.RetrievalModes.External, OpenCvSharp.ContourApproximationModes.ApproxSimple);

                var contourRects = contours.Select(c => c.BoundingRect()).ToList();
                
                // Picks the largest box by area, e.g. 300x200 (60000) beats 400x100 (40000); with
                // no contours this is a default Rect.
                var candidateRect = contourRects.OrderByDescending(r => r.Width * r.Height).FirstOrDefault();
                using (Mat candidateMat = thresholdMat.CloneEx(candidateRect))
                {
                    // For example, scores 0.72 and 0.41 with an accept value of 0.6 give the 0.72
                    // template with Result true. An empty template list yields Result false and no
                    // template.
                    return templates.Select(tmp =>
                    {
                        using (var baseTemplateImage = new Bitmap(tmp.Template))
                        using (var templateImage = GetTemplate(candidateMat.Width, candidateMat.Height, baseTemplateImage))
                        using (Mat templateMat = BitmapConverter.ToMat(templateImage))
                        using (Mat templateGrayMat = templateMat.CvtColor(ColorConversionCodes.RGBA2GRAY))
                        using (Mat templateThresholdMat = templateGrayMat.Threshold(ThresholdValue, 255, ThresholdType))
                        using (Mat targetMat = candidateMat.Clone())
                        {
                            // The match draws its hits on the target, so each template gets a clean copy.
                            var ret = base.MatchTemplate(targetMat, templateThresholdMat);
                            // Item3 of the base match result is taken as the template's score.
                            return (tmp, maxVal: ret.Item3);
                        }
                    }).OrderByDescending(tmpRet => tmpRet.maxVal)
                    .Select(tmpRet => new MenuAnalyzerResult()
                    {
                        Rect = candidateRect,
                        Result = tmpRet.maxVal >= acceptValue,
                        MatchRate = tmpRet.maxVal,
                        Template = tmpRet.tmp
                    }).ToList()
                    .FirstOrDefault() ?? new MenuAnalyzerResult() { Result = false };
                }
            }
        }
    }
}
