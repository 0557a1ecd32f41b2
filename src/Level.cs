using System;

namespace ThreeSeven
{
	/// <summary>
	/// レベル
	/// </summary>
	class Level
	{
		/// <summary>最高レベル</summary>
		public const int Max = 999;

		/// <summary>現在のレベル</summary>
		private int now = 0;

		/// <summary>
		/// 現在のレベル
		/// </summary>
		public int Now {
			get { return now; }
		}

		/// <summary>
		/// レベルを上げる（最高レベルまで）
		/// </summary>
		public void Add(int value) {
			now = Math.Min(now + value, Max);
		}
	}
}
