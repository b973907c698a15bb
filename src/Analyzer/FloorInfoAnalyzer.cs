/*
 * Turns game screenshots into a floor-by-floor run record with a stopwatch. TickScan is the
 * per-capture entry point: it calls AnalyzeScreenImage, which converts the capture to grayscale,
 * thresholds it and hands both images to the DungeonBase chosen by CurrentStatus.CurrentDungeon.
 * The first readable floor name triggers LoadScanSetting, which fixes the crop area and
 * sub-rectangles stored in AreaSetting. A positive floor number goes to EvalResult, which appends
 * rows and starts or completes the run. The "渓谷の宿場" name goes to ResetKeikoku, which records an
 * unfinished run as FAILED and clears everything. Both paths share state through CurrentStatus and
 * the passed TickScanState.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using MyTestOpenCV3.Analyzer;
using MyTestOpenCV3.Dungeons;
using OpenCvSharp;
using OpenCvSharp.Extensions;

namespace MyTestOpenCV3.Analyzer
{
	/// <summary>
	/// 攻略記録解析クラス
	/// ゲーム画面から階層などの情報を取得し、記録を取る。
	/// </summary>
	public class FloorInfoAnalyzer :ImageAnalyzerBase, INotifyPropertyChanged
	{
		/// <summary>
		/// Stored in CurrentScanMode and passed to the timer start and to each ScanResultRow, so
		/// switching it affects how later rows and timers are created.
		/// </summary>
		public enum ScanMode
		{
			VIDEO_INPUT,
			SCREEN_CAPTURE
		}

		/// <summary>
		/// 現在操作中のダンジョンに対応したクラスを返却する。
		/// </summary>
		private readonly Dictionary<ScanStatus.Dungeon, DungeonBase> DungeonDic =
				new Dictionary<ScanStatus.Dungeon, DungeonBase>()
				{
					{ScanStatus.Dungeon.NONE, new DungeonNone() },
					{ScanStatus.Dungeon.TM, new DungeonTableMountain() },
					{ScanStatus.Dungeon.SYOKU, new DungeonBufusShrine() },
					{ScanStatus.Dungeon.KAKEJIKU, new DungeonScrollCave() },
					{ScanStatus.Dungeon.FEI, new DungeonFeisFinalPuzzle() }
				};

		/// <summary>
		/// スキャンモード（動画・画面キャプチャ）
		/// </summary>
		public ScanMode CurrentScanMode = ScanMode.SCREEN_CAPTURE;
		/// <summary>
		/// 表示ステータス文字列
		/// </summary>
		public string StatusText { get; set; } = "";
		/// <summary>
		/// 解析対象エリア設定
		/// </summary>
		public ScanAreaSetting AreaSetting = new ScanAreaSetting();
		/// <summary>
		/// 解析対象のステータス
		/// </summary>
		public ScanStatus CurrentStatus = new ScanStatus();
		/// <summary>
		/// debugビルドかどうかを示すプロパティ
		/// </summary>
		public bool isDebug { get; set; } = false;
		/// <summary>
		/// プロパティ変更時イベントハンドラ
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;
		#region コンストラクタ
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="dpiX">画面dpi</param>
		/// <param name="dpiY">画面dpi</param>
		public FloorInfoAnalyzer(float dpiX, float dpiY):base(dpiX, dpiY)
		{
		}
		#endregion

		/// <summary>
		/// 解析対象のエリア設定を計算して、保存する。
		/// </summary>
		/// <param name="floorName">フロア名</param>
		/// <param name="rulerRect">功罪メッセージの位置情報</param>
		/// <param name="baseTargetArea">検出対象のエリア（黒枠チェック済み）</param>
		/// <returns>余分に解析するエリア。画像の取得元になる</returns>
		public Rectangle LoadScanSetting(string floorName, Rect rulerRect, Rectangle baseTargetArea)
		{
			var baseRate = AreaRateDef.GetBaseRate(floorName);
			// Each helper scales a rate by the ruler size and the floor's base rate, e.g. width
			// 200, rate 0.5, RateW 1.2 gives Math.Round(120.0) = 120; X and W use width, Y and H
			// use height.
			int calcX(double rate) => (int)Math.Round(rulerRect.Width * rate * baseRate.RateW, 0);
			int calcY(double rate) => (int)Math.Round(rulerRect.Height * rate * baseRate.RateH, 0);
			int calcW(double rate) => (int)Math.Round(rulerRect.Width * rate * baseRate.RateW, 0);
			int calcH(double rate) => (int)Math.Round(rulerRect.Height * rate * baseRate.RateH, 0);

			// 各エリアを取得する
			ScanAreaSetting baseSetting = new ScanAreaSetting()
			{
				MessageRect = new Rect(
						X: calcX(AreaRateDef.MESSAGE.X),
						Y: calcY(AreaRateDef.MESSAGE.Y),
						Width: calcW(AreaRateDef.MESSAGE.W),
						Height: calcH(AreaRateDef.MESSAGE.H)),
				MessageGaibaraRect = new Rect(
						X: calcX(AreaRateDef.GAIBARA_MESSAGE.X),
						Y: calcY(AreaRateDef.GAIBARA_MESSAGE.Y),
						Width: calcW(AreaRateDef.GAIBARA_MESSAGE.W),
						Height: calcH(AreaRateDef.GAIBARA_MESSAGE.H)),
				MessageNaokiRect = new Rect(
					X: calcX(AreaRateDef.NAOKI_MESSAGE.X),
					Y: calcY(AreaRateDef.NAOKI_MESSAGE.Y),
					Width: calcW(AreaRateDef.NAOKI_MESSAGE.W),
					Height: calcH(AreaRateDef.NAOKI_MESSAGE.H)),
				FloorInfoRect = new Rect(
					X: calcX(AreaRateDef.FLOOR.X),
					Y: calcY(AreaRateDef.FLOOR.Y),
					Width: calcW(AreaRateDef.FLOOR.W),
					Height: calcH(AreaRateDef.FLOOR.H)),
				FadeCheckRect = new Rect(
					X: calcX(AreaRateDef.FADE.X),
					Y: calcY(AreaRateDef.FADE.Y),
					Width: calcW(AreaRateDef.FADE.W),
					Height: calcH(AreaRateDef.FADE.H)),
				NextWindowRect = new Rect(
					X: calcX(AreaRateDef.NEXT_WINDOW.X),
					Y: calcY(AreaRateDef.NEXT_WINDOW.Y),
					Width: calcW(AreaRateDef.NEXT_WINDOW.W),
					Height: calcH(AreaRateDef.NEXT_WINDOW.H)),
				HeaderFloorNumCheckRect = new Rect(
					X: calcX(AreaRateDef.HEADER_FLOOR_NO.X),
					Y: calcY(AreaRateDef.HEADER_FLOOR_NO.Y),
					Width: calcW(AreaRateDef.HEADER_FLOOR_NO.W),
					Height: calcH(AreaRateDef.HEADER_FLOOR_NO.H))
			};

			// 幅の広いエリアに合わせて、中間の見えていないエリアも下に含めたのち、1回の検索に含める目的で
			// 解析時の画像取得エリアを取得して、検索エリアの切り取りを調整する処理。

			// rulerRectのとの幅比率、高さ比率から、baseTargetAreaの描画開始点を調整する
			int offsetX = (int)Math.Round(rulerRect.Width * baseRate.OffsetRateX, 0);
			// These offsets cancel out of the sub-rectangle positions below and only move the
			// returned capture rectangle.
			int offsetY = (int)Math.Round(rulerRect.Height * baseRate.OffsetRateY, 0);

			// The top-left of FadeCheckRect becomes the origin of the capture, so every
			// sub-rectangle below is re-expressed relative to it.
			int offsetToFadeX = baseSetting.FadeCheckRect.Left + offsetX;
			int offsetToFadeY = baseSetting.FadeCheckRect.Top + offsetY;

			// 画像取得エリアの取得
			// FadeCheckRect からFloorInfoRect.Right, MessageRect.Bottom
			Rectangle ret = new Rectangle(
				x: Math.Max(0, baseTargetArea.Left + offsetToFadeX + rulerRect.Left),
				y: Math.Max(0, baseTargetArea.Top + offsetToFadeY + rulerRect.Top),
				width: baseSetting.FloorInfoRect.Right - baseSetting.FadeCheckRect.Left + 1,
				height: baseSetting.MessageRect.Bottom - baseSetting.FadeCheckRect.Top + 1
			);

			// FadeCheckRect　で画像取得エリアの基準からのオフセットを計算
			baseSetting.FadeCheckRect = new Rect(
				X: baseSetting.FadeCheckRect.Left + offsetX - offsetToFadeX,
				Y: baseSetting.FadeCheckRect.Top + offsetY - offsetToFadeY,
				Width: baseSetting.FadeCheckRect.Width,
				Height: baseSetting.FadeCheckRect.Height);
			// 他のエリアもオフセット調整
			baseSetting.MessageRect = new Rect(
				X: baseSetting.MessageRect.Left + offsetX - offsetToFadeX,
				Y: baseSetting.MessageRect.Top + offsetY - offsetToFadeY,
				Width: baseSetting.MessageRect.Width,
				Height: baseSetting.MessageRect.Height
				);
			// Same shift as above: X becomes Left minus FadeCheckRect.Left (offsetX cancels), e.g.
			// Left 50 with fade Left 30 gives 20; FadeCheckRect itself ends at (0, 0).
			baseSetting.MessageGaibaraRect = new Rect(
				X: baseSetting.MessageGaibaraRect.Left + offsetX - offsetToFadeX,
				Y: baseSetting.MessageGaibaraRect.Top + offsetY - offsetToFadeY,
				Width: baseSetting.MessageGaibaraRect.Width,
				Height: baseSetting.MessageGaibaraRect.Height
				);
			// Width and height stay unchanged; only the origin moves.
			baseSetting.MessageNaokiRect = new Rect(
				X: baseSetting.MessageNaokiRect.Left + offsetX - offsetToFadeX,
				Y: baseSetting.MessageNaokiRect.Top + offsetY - offsetToFadeY,
				Width: baseSetting.MessageNaokiRect.Width,
				Height: baseSetting.MessageNaokiRect.Height
				);
			// FloorInfoRect's right edge set the capture width above, so after this shift it ends
			// at the right edge of the captured image.
			baseSetting.FloorInfoRect = new Rect(
				X: baseSetting.FloorInfoRect.Left + offsetX - offsetToFadeX,
				Y: baseSetting.FloorInfoRect.Top + offsetY - offsetToFadeY,
				Width: baseSetting.FloorInfoRect.Width,
				Height: baseSetting.FloorInfoRect.Height
				);
			// Any rectangle lying left of or above FadeCheckRect would get negative coordinates
			// here, since nothing clamps them.
			baseSetting.NextWindowRect = new Rect(
				X: baseSetting.NextWindowRect.Left + offsetX - offsetToFadeX,
				Y: baseSetting.NextWindowRect.Top + offsetY - offsetToFadeY,
				Width: baseSetting.NextWindowRect.Width,
				Height: baseSetting.NextWindowRect.Height
				);
			// All seven rectangles share one shift, so their relative layout from AreaRateDef is
			// preserved.
			baseSetting.HeaderFloorNumCheckRect = new Rect(
				X: baseSetting.HeaderFloorNumCheckRect.Left + offsetX - offsetToFadeX,
				Y: baseSetting.HeaderFloorNumCheckRect.Top + offsetY - offsetToFadeY,
				Width: baseSetting.HeaderFloorNumCheckRect.Width,
				Height: baseSetting.HeaderFloorNumCheckRect.Height
				);
			// エリア設定の保存
			this.AreaSetting = baseSetting;

			// TickScan stores this as tickState.TargetArea.Rect, replacing the area passed in as
			// baseTargetArea.
			return ret;
		}

		/// <summary>
		/// スクリーンショットから階層情報を取得し、スキャン結果として返却する。
		/// </summary>
		/// <param name="target">スクリーンショット</param>
		/// <returns>スキャン結果</returns>
		public ScanResult AnalyzeScreenImage(Bitmap target)
		{
			// The grayscale and binary Mats are disposed when these using blocks exit, so the
			// dungeon analyzer can only use the InputImage during its call.
			using (Bitmap videoImage = GetImage(target))
			{
				using (Mat CurrentMat = BitmapConverter.ToMat(videoImage))
				{
					// 処理中の画像を閾値で2値化
					using (Mat img2 = CurrentMat.CvtColor(ColorConversionCodes.BGR2GRAY))
					{
						// ThresholdValue and ThresholdType come from the base class; pixels above
						// the threshold become 255.
						using (Mat mat_dst = img2.Threshold(ThresholdValue, 255, ThresholdType))
						{
							// 2値化済み画像から、文字の囲み線を検出する
							ScanResult ret = CurrentStatus.CurrentDungeonProgress ==
								ScanStatus.DungeonProgress.FINAL_FLOOR ?
								GetDungeonBase().AnalyzeFinalFloor(this,
										new ScanStatus.InputImage()
										{
											OriginalImage = CurrentMat,
											BinaryImage = mat_dst
										}
								)
							: GetDungeonBase().AnalyzeNomalFloor(this,
										new ScanStatus.InputImage()
										{
											OriginalImage = CurrentMat,
											BinaryImage = mat_dst
										}
								);

							// In debug builds only frames with a recognized floor are saved, named
							// from the short time with ":" replaced, e.g. "14_05_3.jpg", so two
							// hits on the same floor within one minute overwrite each other.
							if (isDebug)
							{
								// フロア情報が解析できていたら、スクリーンショットを保存する。
								if (ret.FloorNumber > 0 || ret.FloorName == "渓谷の宿場")
								{
									// スクリーンショット保存
									string saveFileName = $"{DateTime.Now.ToShortTimeString().Replace(":", "_")}_{ret.FloorNumber}.jpg";
									using (var saveMat = BitmapConverter.ToMat(videoImage))
									{
										saveMat.SaveImage(saveFileName);
									}
								}
							}
							return ret;
						}
					}
				}
			}
		}

		/// <summary>
		/// 解析対象のダンジョンに合わせたクラスオブジェクトを取得する
		/// </summary>
		/// <param name="dungeon"> ダンジョン</param>
		/// <returns>指定ダンジョンに対応したクラスオブジェクト</returns>
		public DungeonBase GetDungeonBase(ScanStatus.Dungeon? dungeon = null)
		{
			// With no argument the current dungeon is used; a key missing from DungeonDic throws
			// KeyNotFoundException. The instances are created once per analyzer and shared by
			// every call.
			return DungeonDic[dungeon ?? CurrentStatus.CurrentDungeon];
		}

		/// <summary>
		/// ステータステキストを更新する
		/// </summary>
		/// <param name="text">ステータステキスト</param>
		public void SetText(string text)
		{
			// Copying the handler before the null check keeps a concurrent unsubscribe from
			// causing a null invocation.
			StatusText = text;
			// 変更を通知
			var handler = PropertyChanged;
			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs("StatusText"));
			}
		}

		/// <summary>
		/// 処理中の画像を表示する
		/// </summary>
		/// <param name="name">ウインドウ名</param>
		/// <param name="mat">画像</param>
		public void CvImShow(string name, Mat mat)
		{
			// Opens an OpenCV window only in debug mode; otherwise the call does nothing.
			if (isDebug)
			{
				Cv2.ImShow(name, mat);
			}
		}

		/// <summary>
		/// ストップウォッチを開始する
		/// </summary>
		/// <param name="scanResult">開始条件、ここではフロア名をみて地下一階等の判定をする。</param>
		public void Start(ScanResult scanResult)
		{
			// The scan mode is passed along so the timer start can depend on video versus screen
			// capture.
			CurrentStatus.TimerStart(scanResult, CurrentScanMode);
		}

		/// <summary>
		/// ストップウォッチを一時停止する
		/// </summary>
		public void Stop()
		{
			// Stop, Reset and GetTime forward directly to CurrentStatus, which owns the stopwatch.
			CurrentStatus.TimerStop();
		}

		/// <summary>
		/// ストップウォッチをリセットする
		/// </summary>
		public void Reset()
		{
			CurrentStatus.TimerReset();
		}

		/// <summary>
		/// ストップウォッチ情報を取得する
		/// </summary>
		/// <returns>経過時間</returns>
		public TimeSpan GetTime()
		{
			return CurrentStatus.TimerElapsed();
		}

		/// <summary>
		/// スクリーンショットを解析し、階層情報の記録、
		/// または渓谷の宿場に戻った場合の記録の破棄を行う。
		/// </summary>
		/// <param name="tickState">スキャン状態</param>
		/// <param name="bmp">スクリーンショット</param>
		public void TickScan(TickScanState tickState, Bitmap bmp)
		{
			// Skips the frame while a previous tick is still processing; skipped frames add
			// nothing to the timing statistics.
			if (tickState.Working) {
				// 処理が混み合っている間は何もしない
				return;
			}
			DateTime s = DateTime.Now;
			bool hit = false;

			tickState.Working = true;
			try
			{
				// スクリーンショットから渓谷の宿場判定
				ScanResult scanResult = AnalyzeScreenImage(bmp);
				tickState.ScanStatusText = this.StatusText;

				// The area is auto-configured only once: after the first non-empty floor name the
				// status becomes AUTO_SET and this block no longer runs.
				if (this.AreaSetting.CurrentStatus == ScanAreaSetting.Status.READY
						&& scanResult.FloorName != "")
				{
					tickState.TargetArea.Rect = LoadScanSetting(scanResult.FloorName, scanResult.FloorNameRect, tickState.TargetArea.Rect);
					this.AreaSetting.CurrentStatus = ScanAreaSetting.Status.AUTO_SET;
				}
				// A positive floor number takes precedence; the "渓谷の宿場" reset is considered only
				// when no floor number was read.
				if (scanResult.FloorNumber > 0)
				{
					hit = true;
					EvalResult(tickState, scanResult);
				}
				else if (scanResult.FloorName == "渓谷の宿場")
				{
					ResetKeikoku(tickState, scanResult);
				}
			}
			catch (Exception)
			{
				// Any exception during analysis or evaluation switches the scan interval to STOP
				// rather than propagating.
				tickState.interval = TickScanState.Interval.STOP;
			}
			finally
			{
				// Runs even after an exception, so failed ticks also count toward the average.
				double elapsedMillSec = Math.Round((DateTime.Now - s).TotalMilliseconds, 0);
				// 解析スピードの計算
				tickState.ElapsedMillList.Add(elapsedMillSec);
				// 解析時間の平均を更新する。
				if (tickState.ElapsedMillList.Count >= TickScanState.MAX_ELAPSED_MILL_COUNT)
				{
					// The average covers a full batch, e.g. with MAX_ELAPSED_MILL_COUNT of 10 it
					// averages ten ticks, then starts a new batch.
					tickState.ScanAverage = Math.Round(tickState.ElapsedMillList.Average(), 0);
					tickState.ElapsedMillList.Clear();
				}
				// 最後に解析していた経過時間を保存
				if (hit)
				{
					// Records how long this hit's analysis took in milliseconds, not a clock time.
					tickState.LastFloorHitTime = elapsedMillSec;
				}
				tickState.Working = false;
			}
		}

		/// <summary>
		/// 解析結果を評価し、記録に追加する
		/// </summary>
		/// <param name="tickState"></param>
		/// <param name="retInfo"></param>
		public void EvalResult(TickScanState tickState, ScanResult retInfo)
		{
			// The floor number is updated even when the result is skipped as a duplicate below.
			tickState.CurrentFloorNumber = retInfo.FloorNumber;
			// prev is null for an empty list; the null-conditional comparisons then yield null, so
			// "== true" fails and the result is not treated as already registered.
			ScanResult prev = tickState.CountRow() > 0 ? tickState.GetRow(tickState.CountRow() - 1).Src : null;

			// 登録対象判定
			if (// 登録済み
					(prev?.FloorNumber == retInfo.FloorNumber &&
					 prev?.FloorName == retInfo.FloorName && (retInfo.FloorName != "クリア")) == true)
			{
				// ここで脱出しちゃう
				return;
			}

			// Captured before tickState.Progress is overwritten below, so the COMPLETE check uses
			// the state from before this result.
			var currProgress = tickState.Progress;
			var progress = retInfo.Progress;
			// 前回情報をスキャンして終了りましたクリアしました判定
			if (retInfo.Progress == ScanStatus.DungeonProgress.FINAL_FLOOR)
			{
				// Reaching the final floor raises the scan rate to HIGH.
				tickState.interval = TickScanState.Interval.HIGH;
			}
			// ダンジョン開始判定
			if (retInfo.Progress == ScanStatus.DungeonProgress.STARTED
					&& retInfo.Dungeon != tickState.CurrentDungeon)
			{
				// Starts only when the dungeon changes, so repeated STARTED results for the same
				// dungeon don't restart the timer.
				Start(retInfo);
				// Start runs before this line. GetDungeonBase() with no argument reads
				// CurrentStatus.CurrentDungeon, which the banner or a forced start has already set
				// to retInfo.Dungeon.
				tickState.SetDungeon(retInfo.Dungeon, GetDungeonBase().DungeonSector);
			}
			// Once the run is COMPLETE, further floor results are dropped until ResetKeikoku sets
			// Progress back to READY.
			if (currProgress != ScanStatus.DungeonProgress.COMPLETE)
			{
				tickState.AddRow(new ScanResultRow(retInfo, prev, tickState.DataGridView, tickState.videoFps, CurrentScanMode), GetDungeonBase().DungeonSector);
				tickState.Progress = progress; // タイマーを判定後でないと動作ダメ
				if (progress == ScanStatus.DungeonProgress.COMPLETE)
				{
					// A completed run is saved with a null time and scanning slows to LOW.
					tickState.SaveAction(null);
					tickState.interval = TickScanState.Interval.LOW;
				}
				else
				{
					// Passing true here, versus false after ResetKeikoku, toggles the force-reset
					// switch while a run is in progress.
					tickState.ForceResetSwitch(true);
				}
			}
		}

		/// <summary>
		/// フロア情報取得時の破棄判定
		/// </summary>
		/// <param name="tickState"></param>
		/// <param name="retInfo"></param>
		public void ResetKeikoku(TickScanState tickState, ScanResult retInfo)
		{
			// Returning to "渓谷の宿場" ends any run; state goes back to no dungeon, READY and floor 0.
			tickState.CurrentDungeon = ScanStatus.Dungeon.NONE;
			tickState.Progress = ScanStatus.DungeonProgress.READY;
			tickState.CurrentFloorNumber = 0;

			// DBに登録する場合は、登録する。
			if (tickState.CountRow() > 0)
			{
				// Only the last row is examined; an unfinished run is marked FAILED, given this
				// result's time as its segment time and saved.
				ScanResultRow row = tickState.GetRow(tickState.CountRow() - 1);
				ScanResult src = row.Src;
				if (src.Progress != ScanStatus.DungeonProgress.COMPLETE)
				{
					src.Progress = ScanStatus.DungeonProgress.FAILED;
					row.SetSegmentTime(retInfo.Time);
					tickState.SaveAction(retInfo.Time);
				}
			}
			// 登録してても、登録してなくても最後のリストは削除する。
			tickState.ClearRows();
			tickState.ForceResetSwitch(false); // 再設定できるようにしておく
			// Resets the stopwatch after the save above has used retInfo.Time.
			this.Reset();
			// 画像判定タイマーのインターバルを下げる
			tickState.interval = TickScanState.Interval.LOW;
			// 進捗状況に関係しない処理
			tickState.SendProgresAction(null, null);
		}
	}
}
