namespace ThreeSeven
{
	/// <summary>
	/// ピース（4つのブロック）
	/// </summary>
	class Piece
	{
		/// <summary>回転規則：通常</summary>
		public const int RotateRule_NORMAL = 0;
		/// <summary>回転規則：I型</summary>
		public const int RotateRule_ONE = 1;
		/// <summary>回転規則：回転しない（四角）</summary>
		public const int RotateRule_NONE = 2;
		/// <summary>回転規則：縦軸に対称でない（角度が偶数の時は斜めに避けない）</summary>
		public const int RotateRule_SURPLUSE_Y = 3;

		/// <summary>角度ごとのブロック</summary>
		private Parts[][] parts = new Parts[4][];
		/// <summary>回転規則</summary>
		private int rotateRule;

		/// <summary>
		/// 回転規則
		/// </summary>
		public int RotateRule {
			get { return rotateRule; }
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="rotateRule">回転規則</param>
		/// <param name="pos">角度0の位置</param>
		/// <param name="num">ブロックの数字</param>
		/// <param name="cx2">回転の中心X（2倍）</param>
		/// <param name="cy2">回転の中心Y（2倍）</param>
		public Piece(int rotateRule, Pos[] pos, int[] num, int cx2, int cy2) {
			this.rotateRule = rotateRule;
			for (int r = 0; r < 4; r++) {
				parts[r] = new Parts[pos.Length];
				for (int i = 0; i < pos.Length; i++) {
					parts[r][i] = new Parts(pos[i], num[i]);
				}
				// 中心の周りに右へ90度回す（数字はブロックと一緒に動く）
				Pos[] next = new Pos[pos.Length];
				for (int i = 0; i < pos.Length; i++) {
					next[i] = new Pos((cx2 + cy2 - 2 * pos[i].Y) / 2, (cy2 - cx2 + 2 * pos[i].X) / 2);
				}
				pos = next;
			}
		}

		/// <summary>
		/// 角度rollのブロックを取得する
		/// </summary>
		/// <param name="roll">角度 0～3</param>
		public Parts[] GetParts(int roll) {
			return parts[roll];
		}
	}
}
