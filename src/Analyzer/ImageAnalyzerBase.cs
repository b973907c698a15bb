/*
 * Wraps OpenCvSharp template matching so that a template bitmap can be located inside a target
 * image. The constructor turns display DPI into scale factors relative to 96. GetTemplate resizes
 * a template and passes it to GetImage, which copies any bitmap into a new 32bpp RGB bitmap.
 * MatchTemplate scores every template position, draws green boxes on hits above ThresholdValue and
 * a red box on the best score, and returns the annotated target with that location and score.
 * MatchTemplate2 instead finds AKAZE keypoints in both images, pairs them by brute force and shows
 * the results in windows.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using OpenCvSharp;
using Point = OpenCvSharp.Point;

namespace MyTestOpenCV3.Analyzer
{
    public class ImageAnalyzerBase
    {
        #region フィールド

        public double ThresholdValue;             //! 類似度の閾値

        public TemplateMatchModes mode = TemplateMatchModes.CCoeffNormed;    //! パターンマッチングの分析手法

        public ThresholdTypes ThresholdType = ThresholdTypes.Otsu;        //! 閾値の分析手法

        public ContourApproximationModes ContApproMode = ContourApproximationModes.ApproxSimple;

        public RetrievalModes RetrievalMode = RetrievalModes.CComp;       //! 走査方法

        public float scaleX = 1.0f;
        public float scaleY = 1.0f;
        /// <summary>
        /// 画像比較機能基底クラスのコンストラクタ
        /// </summary>
        /// <param name="dpiX">シャドウPCから取得したディスプレイ倍率X</param>
        /// <param name="dpiY">シャドウPCから取得したディスプレイ倍率Y</param>
        public ImageAnalyzerBase(float dpiX, float dpiY)
        {
            // Dividing by 96 gives the scale relative to standard DPI, for example 144 dpi gives
            // 1.5; no method in this class reads scaleX or scaleY.
            scaleX = dpiX/ 96.0f;
            scaleY = dpiY/ 96.0f;
        }

        #endregion

        /// <summary>
        /// テンプレート画像の設定
        /// </summary>
        /// <param name="width">テンプレートの画像幅</param>
        /// <param name="height">テンプレートの画像高さ</param>
        /// <param name="templateBmp">テンプレート画像</param>
        /// <returns></returns>
        public Bitmap GetTemplate(int width, int height, System.Drawing.Bitmap templateBmp)
        {
            // Convert.ToInt16 throws OverflowException for sizes above 32767. The resized copy is
            // disposed once GetImage has drawn it into its own bitmap.
            using (var resized = new Bitmap(templateBmp, Convert.ToInt16(width), Convert.ToInt16(height)))
            {
                return GetImage(resized);
            }
        }

        /// <summary>
        /// マッチング用のターゲット画像の設定
        /// </summary>
        public Bitmap GetImage(Bitmap baseBmp)
        {
            // Redrawing into a fresh bitmap normalises any source pixel format to 32bpp RGB; the
            // caller owns and must dispose the returned bitmap.
            Bitmap target = new Bitmap(baseBmp.Width, baseBmp.Height, PixelFormat.Format32bppRgb);
            using (Graphics g = Graphics.FromImage(target))
            {
                g.DrawImage(baseBmp, 0, 0);
            }
            return target;
        }

        /// <summary>
        /// パターンマッチング
        /// </summary>
        /// <param name="targetMat"></param>
        /// <param name="templateMat"></param>
        public (Mat,Point ,double maxVal)MatchTemplate(Mat targetMat, Mat templateMat)
        {
            //パターンマッチング分析の結果を格納する変数
            Mat result = new Mat();

            // テンプレートマッチングを実行
            Cv2.MatchTemplate(targetMat, templateMat, result, mode);

            // 最小値・最大値とその位置を取得
            double minval;
            double maxval;
            Point minloc;
            Point maxloc;
            // Only maxval and maxloc are used below, and the best match is the highest score under
            // the default CCoeffNormed mode.
            Cv2.MinMaxLoc(result, out minval, out maxval, out minloc, out maxloc);

            int innerIndex = 1000;//検出数の上限
            var matchCount = 0;
            var breakflag = false;

            // The result map has (targetHeight − templateHeight + 1) rows and (targetWidth −
            // templateWidth + 1) columns, so a 100×80 target and a 20×10 template give 71 rows by
            // 81 columns.
            for (int y = 0; y < result.Rows; y++)
            {
                for (int x = 0; x < result.Cols; x++)
                {
                    if (breakflag) break;

                    // MatchTemplate writes a single-channel float map, which is why each score is
                    // read as float.
                    if (result.At<float>(y, x) >= this.ThresholdValue)
                    {
                        // Because of the post-increment, the 1001st hit sets breakflag, so at most
                        // 1000 green boxes are drawn; every later row then stops at its first
                        // cell.
                        if (matchCount++ >= innerIndex)
                        {
                            //上限を超えたら検出しない（重すぎて制御不能になるため）
                            breakflag = true;
                            break;
                        }

                        Point pt1 = new Point(x, y);
                        Point pt2 = new Point(x + templateMat.Width, y + templateMat.Height);
                        // Boxes are drawn into targetMat itself, so the caller's Mat is modified
                        // in place.
                        targetMat.Rectangle(pt1, pt2, Scalar.LightGreen, 1, LineTypes.Link8, 0);
                    }
                }
            }

            //最高類似度の場所に赤いマーカーを表示
            Point left_top_max = new Point(maxloc.X, maxloc.Y);
            Point right_bottom_max = new Point(maxloc.X + templateMat.Width, maxloc.Y + templateMat.Height);
            // The red box is drawn after the green ones so it stays visible where they overlap.
            targetMat.Rectangle(left_top_max, right_bottom_max, Scalar.Red, 1, LineTypes.Link8, 0);
            result.Dispose();

            return (targetMat, maxloc, maxval);

        }

        /// <summary>
        /// テンプレートマッチング（特徴点抽出）
        /// </summary>
        /// <param name="targetMat"></param>
        /// <param name="templateMat"></param>
        /// <returns></returns>
        public (Mat, Point, double) MatchTemplate2(Mat targetMat, Mat templateMat)
        {
            // AKAZE特徴検出器の構築
            // ここが最も負荷のかかる処理
            AKAZE Ak = AKAZE.Create();

            KeyPoint[] templateKeyPoints, targetKeyPoints;
            Mat templateDescripters = new Mat();
            Mat targetDescripters = new Mat();
            // A null mask searches the whole image; each descriptor row belongs to the keypoint at
            // the same index.
            Ak.DetectAndCompute(templateMat, null, out templateKeyPoints, templateDescripters, false);
            Ak.DetectAndCompute(targetMat, null, out targetKeyPoints, targetDescripters, false);

            //After Key Point Calculations
            // output templete image
            Mat matt_src_tmp = new Mat();
            Cv2.DrawKeypoints(templateMat, templateKeyPoints, matt_src_tmp);
            Cv2.ImShow("output1", matt_src_tmp);


            // output target image
            Mat matt_src_tmp2 = new Mat();
            Cv2.DrawKeypoints(targetMat, targetKeyPoints, matt_src_tmp2);
            Cv2.ImShow("output2", matt_src_tmp2);

            // 総当たり特徴量マッチャー（smaller is better）
            var bfMatcher = DescriptorMatcher.Create("BruteForce");
            // For each template descriptor, Match returns the single closest target descriptor.
            var matches = bfMatcher.Match(templateDescripters, targetDescripters);

            // output merged image
            var mergedMat = new Mat();
            Cv2.DrawMatches(templateMat, templateKeyPoints, targetMat, targetKeyPoints, matches, mergedMat);
            Cv2.ImShow("output3", mergedMat);
            // The returned tuple holds an empty Mat, a zero point and a zero score, so this
            // method's output is visible only in the three windows.
            return (new Mat(),new Point(),0);
        }

    }
}
