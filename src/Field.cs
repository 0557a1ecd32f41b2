/*
 * Keeps a grid of block numbers, 0 meaning empty. It finds horizontal or vertical runs of adjacent
 * blocks that add up to exactly 7, clears them and packs each column downward. Check sets the
 * lined marks that Shave clears, so Shave removes nothing unless Check ran after the last Shave.
 * Game calls Check, then Shave and Fall, then Check again for chains.
 */
using System.Collections.Generic;

namespace ThreeSeven
{
	/// <summary>
	/// フィールド
	/// </summary>
	class Field
	{
		/// <summary>壁と床</summary>
		public const int Wall = -1;

		/// <summary>ブロックの数字 0:空き</summary>
		private int[,] data = new int[GL.FldX, GL.FldY];
		/// <summary>揃ったブロック</summary>
		private bool[,] lined = new bool[GL.FldX, GL.FldY];

		/// <summary>
		/// ブロックを取得する
		/// </summary>
		/// <returns>0:空き 壁の外と床の下は0以外、上は空き</returns>
		public int Get(int x, int y) {
			// x is tested first, so a point beside the walls reads as Wall even above the top.
			// Only points inside the columns and above the top read as empty.
			if (x < 0 || x >= GL.FldX || y >= GL.FldY) {
				return Wall;
			}
			if (y < 0) {
				return 0;
			}
			return data[x, y];
		}

		/// <summary>
		/// ブロックを置く（フィールドの外は捨てる）
		/// </summary>
		public void Set(int x, int y, int data) {
			if (x >= 0 && x < GL.FldX && y >= 0 && y < GL.FldY) {
				this.data[x, y] = data;
			}
		}

		/// <summary>
		/// 縦か横に隣り合うブロックの合計がちょうど7になる所を揃ったブロックにする
		/// </summary>
		/// <returns>揃ったブロックの座標</returns>
		public List<Pos> Check() {
			lined = new bool[GL.FldX, GL.FldY];
			for (int x = 0; x < GL.FldX; x++) {
				for (int y = 0; y < GL.FldY; y++) {
					Mark(x, y, 1, 0);
					Mark(x, y, 0, 1);
				}
			}
			List<Pos> list = new List<Pos>();
			for (int x = 0; x < GL.FldX; x++) {
				for (int y = 0; y < GL.FldY; y++) {
					if (lined[x, y]) {
						list.Add(new Pos(x, y));
					}
				}
			}
			return list;
		}

		/// <summary>
		/// x,yからdx,dyの向きに並んだブロックを足し、7になったらそこまでに印を付ける
		/// </summary>
		private void Mark(int x, int y, int dx, int dy) {
			int sum = 0;
			// Empty cells (0) and Wall (-1) both end the run, and so does a sum of 7 or more, but
			// only an exact 7 marks. Example: 3 then 4 marks both cells, while 4 then 6 stops at
			// 10 and marks nothing.
			for (int i = 0; sum < 7 && Get(x + dx * i, y + dy * i) > 0; i++) {
				sum += Get(x + dx * i, y + dy * i);
				if (sum == 7) {
					for (int j = 0; j <= i; j++) {
						lined[x + dx * j, y + dy * j] = true;
					}
				}
			}
		}

		/// <summary>
		/// 揃ったブロックを消す
		/// </summary>
		public void Shave() {
			for (int x = 0; x < GL.FldX; x++) {
				for (int y = 0; y < GL.FldY; y++) {
					if (lined[x, y]) {
						data[x, y] = 0;
					}
				}
			}
			lined = new bool[GL.FldX, GL.FldY];
		}

		/// <summary>
		/// 下が空いているブロックを列ごとに落とす
		/// </summary>
		public void Fall() {
			for (int x = 0; x < GL.FldX; x++) {
				int to = GL.FldY - 1;
				for (int y = GL.FldY - 1; y >= 0; y--) {
					if (data[x, y] != 0) {
						int d = data[x, y];
						// Clearing the cell before writing it keeps a block that doesn't move (to
						// equal to y) in place.
						data[x, y] = 0;
						data[x, to--] = d;
					}
				}
			}
		}

		/// <summary>
		/// 描画
		/// </summary>
		public void Draw() {
			BlockDrawer drawer = BlockDrawer.Instance;
			for (int x = 0; x < GL.FldX; x++) {
				for (int y = 0; y < GL.FldY; y++) {
					// Empty cells are skipped because BlockDrawer.Draw picks its picture by data -
					// 1.
					if (data[x, y] != 0) {
						drawer.Draw(x, y, data[x, y]);
					}
				}
			}
		}
	}
}
