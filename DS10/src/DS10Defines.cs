namespace DS10
{
	/// <summary>
	/// 測定項目の定義
	/// </summary>
	public class DS10Defines
	{
		/// <summary>
		/// Measured item numbers that DS10Constants.getFormatUnit gives their own unit; they are the
		/// item indexes of AnalyzeDataItem.
		/// </summary>
		public enum DS10MeasureTitle
		{
			STANDOFF = AnalyzeDataItem.JUDGE_DIP_TIME_INDEX,		// 浸漬時間 (sec)
			WET_TIME = AnalyzeDataItem.JUDGE_X_SPEED_INDEX,			// 速度 (mm/sec)
			WET_LENGTH = AnalyzeDataItem.JUDGE_X_SOLDER_LENGTH,		// 長さ (mm)
		};
	}
}
