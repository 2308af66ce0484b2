using System;
using System.Collections;
using System.Windows.Forms;

namespace DS10
{
	/// <summary> 
	/// 各グラフの情報をまとめてる
	/// </summary>
	public class EachGraph
	{
		/// <summary>
		/// Values of the kinds an item's DipType can hold; SIZE is the count of kinds, not a kind
		/// itself.
		/// </summary>
		public enum DIP_TYPE
		{
			DIP1 = 0,	//!< ディップ信号１
			DIP2,		//!< ディップ信号２
			SIZE		//!< 配列の大きさ
		};

		/// <summary>
		/// Holds EachGraphItem objects, five consecutive items per pot: pot n owns positions n*5 to
		/// n*5+4, so the order of Set calls decides which pot and stage an item belongs to.
		/// </summary>
		private ArrayList mArrayList = null;


		/// <summary>
		/// コンストラクタ
		/// </summary>
		public EachGraph()
		{
			mArrayList = new ArrayList();
		}

		/// <summary>
		/// 始点、終点をArrayListに格納する
		/// </summary>
		/// <param name="type">ディップ信号１か２</param>
		/// <param name="startIndex">始点</param>
		/// <param name="endIndex">終点</param>
		public void Set( int type, int startIndex, int endIndex )
		{
			// A start at or after the end is stored as a stage of no length, since every item holds
			// a pot and stage position and a skipped one would shift all the items after it.
			if( startIndex >= endIndex )
			{
				endIndex = startIndex;
			}

			// A stored item always has StartIndex at or below EndIndex.
			EachGraphItem item = new EachGraphItem();
			item.DipType = type;
			item.StartIndex = startIndex;
			item.EndIndex = endIndex;
			mArrayList.Add( item );
		}

		/// <summary>
		/// Graphで保ってる始点、終点のArrayListを初期化する
		/// </summary>
		public void Clear()
		{
			// ArrayListが空だったら、通過
			if( mArrayList.Count < 1 )
			{
				return;
			}
				
			mArrayList.Clear();
		}

		/// <summary>
		/// ArrayListの大きさを返す
		/// </summary>
		public int GetSize()
		{
			return mArrayList.Count;
		}

		/// <summary>
		/// ポットの測定を開始した位置
		/// </summary>
		/// <param name="pot_no_index">ポットの位置</param>
		public int GetStartIndex( int pot_no_index )
		{
			// First stage of the pot, e.g. pot 2 reads item 10. Returns 0 when that item is not
			// stored.
			int index = pot_no_index * 5;

			if( index >= mArrayList.Count )
			{
				return 0;
			}

			return ((EachGraphItem)mArrayList[index]).StartIndex;
		}

		/// <summary>
		/// ポットの測定が終了した位置
		/// </summary>
		/// <param name="pot_no_index">ポットの位置</param>
		public int GetEndIndex( int pot_no_index )
		{
			// Last (fifth) stage of the pot, e.g. pot 2 reads item 14. Returns 0 when that item is
			// not stored.
			int index = pot_no_index * 5 + 4;

			if( index >= mArrayList.Count )
			{
				return 0;
			}

			return ((EachGraphItem)mArrayList[index]).EndIndex;
		}

		/// <summary>
		/// 任意の位置のポットの各段階の始点、終点、幅を秒に換算し、配列に格納する
		/// </summary>
		/// <param name="pot_no_index">ポットの位置</param>
		/// <param name="arrayList">引数としてArrayListを受け取る</param>
		public void GetPotData( int pot_no_index, ArrayList arrayList )
		{
			// Sample positions are multiplied by this period and divided by 1000 to give seconds,
			// e.g. position 250 at 2 gives 0.5.
			int sampling = DS10Constants.GetSamplingTime();

			int start = pot_no_index * 5;
			int end = pot_no_index * 5 + 4;
			// Three strings per stage (start, end, interval), so at most 15 entries. Fewer when
			// the pot's items are not all stored.
			arrayList.Clear();

			for( int i = start; i <= end; i++ )
			{
				if( i >= mArrayList.Count )
				{
					break;
				}

				EachGraphItem item = (EachGraphItem)mArrayList[i];

				int startVal = item.StartIndex;
				int endVal = item.EndIndex;
				int intval = endVal - startVal;
				
				double startTime;
				double endTime;
				double intTime;
				// Zero or negative values are shown as 0 seconds.
				if( startVal > 0 )
				{
					startTime = startVal * sampling / 1000.0;
				}
				else
				{
					startTime = 0;
				}

				if( endVal > 0 )
				{
					endTime = endVal * sampling / 1000.0;
				}
				else
				{
					endTime = 0;
				}

				if( intval > 0 )
				{
					intTime = intval * sampling / 1000.0;
				}
				else
				{
					intTime = 0;
				}

				arrayList.Add( startTime.ToString() );
				arrayList.Add( endTime.ToString() );
				arrayList.Add( intTime.ToString() );
			}
		}
	}// End of class EachGraph
}// End of namespace DS10
