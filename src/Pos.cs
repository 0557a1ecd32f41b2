namespace ThreeSeven
{
	/// <summary>
	/// 座標
	/// </summary>
	class Pos
	{
		/// <summary>X座標</summary>
		private int x;
		/// <summary>Y座標</summary>
		private int y;

		/// <summary>
		/// X軸
		/// </summary>
		public int X {
			get { return x; }
		}

		/// <summary>
		/// Y軸
		/// </summary>
		public int Y {
			get { return y; }
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public Pos(int x, int y) {
			this.x = x;
			this.y = y;
		}
	}
}
