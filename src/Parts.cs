namespace ThreeSeven
{
	/// <summary>
	/// ピースを構成するブロック1つ
	/// </summary>
	class Parts
	{
		/// <summary>ピースの中心からの位置</summary>
		private Pos pos;
		/// <summary>数字 1～7</summary>
		private int data;

		/// <summary>
		/// ピースの中心からの位置
		/// </summary>
		public Pos Pos {
			get { return pos; }
		}

		/// <summary>
		/// 数字
		/// </summary>
		public int Data {
			get { return data; }
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public Parts(Pos pos, int data) {
			this.pos = pos;
			this.data = data;
		}
	}
}
