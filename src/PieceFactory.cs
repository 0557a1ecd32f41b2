/*
 * Builds a Piece of kind 1 to 7 from one row of a fixed table: the rotate rule, the rotation
 * centre doubled, then four x,y offsets for angle 0, with the caller's four numbers attached in
 * order.
 */
namespace ThreeSeven
{
	/// <summary>
	/// ピースの生成
	/// </summary>
	class PieceFactory
	{
		/// <summary>
		/// 種類1～7ごとの回転規則、回転の中心X,Y（2倍）、角度0の4つの位置X,Y
		/// </summary>
		private static readonly int[][] shapes = {
			new int[] { Piece.RotateRule_ONE, 1, 1, -1, 0, 0, 0, 1, 0, 2, 0 },				// I
			new int[] { Piece.RotateRule_NONE, 1, -1, 0, 0, 1, 0, 0, -1, 1, -1 },			// 四角
			new int[] { Piece.RotateRule_SURPLUSE_Y, 0, 0, -1, 0, 0, 0, 1, 0, 0, -1 },		// T
			new int[] { Piece.RotateRule_NORMAL, 0, 0, -1, 0, 0, 0, 1, 0, 1, -1 },			// L
			new int[] { Piece.RotateRule_NORMAL, 0, 0, -1, 0, 0, 0, 0, -1, 1, -1 },			// S
			new int[] { Piece.RotateRule_NORMAL, 0, 0, -1, -1, 0, -1, 0, 0, 1, 0 },			// Z
			new int[] { Piece.RotateRule_NORMAL, 0, 0, -1, -1, -1, 0, 0, 0, 1, 0 },			// J
		};

		/// <summary>
		/// ピースを生成する
		/// </summary>
		/// <param name="kind">種類 1～7</param>
		/// <param name="num">4つのブロックの数字</param>
		public Piece CreatePiece(int kind, int[] num) {
			// Kind 1 picks row 0; a kind outside 1 to 7 throws IndexOutOfRangeException.
			int[] s = shapes[kind - 1];
			Pos[] pos = new Pos[4];
			for (int i = 0; i < pos.Length; i++) {
				pos[i] = new Pos(s[3 + i * 2], s[4 + i * 2]);
			}
			// s[1] and s[2] are the doubled centre, so the I's 1,1 is the point 0.5,0.5 between
			// cells.
			return new Piece(s[0], pos, num, s[1], s[2]);
		}
	}
}
