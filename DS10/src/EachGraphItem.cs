namespace DS10
{
	/// <summary>
	/// Graphの情報
	/// Graph上で測定してる1段階の情報を持つ
	/// </summary>
	public class EachGraphItem
	{
		private int mDipType;
		private int mStartIndex;
		private int mEndIndex;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public EachGraphItem()
		{
			// -1 marks a value not yet set. Set always assigns all three.
			mDipType = -1;
			mStartIndex = -1;
			mEndIndex = -1;
		}

		/// <summary>
		/// ディップタイプ
		/// </summary>
		public int DipType
		{
			get { return mDipType; }
			set { mDipType = value; }
		}

		/// <summary>
		/// 始点
		/// </summary>
		public int StartIndex
		{
			get { return mStartIndex; }
			set { mStartIndex = value; }
		}

		/// <summary>
		/// 終点
		/// </summary>
		public int EndIndex
		{
			get { return mEndIndex; }
			set { mEndIndex = value; }
		}

	}// End of class EachGraphItem
}// End of namespace DS10
