/*
 * Holds the falling piece, its field position and a rotation index from 0 to 3. Every movement
 * test works the same way: for each part, it asks field.Get for the cell at the candidate position
 * and treats any nonzero value as blocked. Move and Rotate change x, y or roll only after a
 * candidate passes, so a failed attempt leaves the piece where it was. Create spawns a piece,
 * SetPiece writes its parts into the field, Remove drops it, and Draw renders it; every query
 * returns false or does nothing while no piece is held.
 */
using DxLibDLL;

namespace ThreeSeven
{
	/// <summary>
	/// プレイヤーブロック
	/// </summary>
	class PlayerPiece
	{
		/// <summary>X座標</summary>
		private int x = 0;
		/// <summary>Y座標</summary>
		private int y = 0;
		/// <summary>角度</summary>
		private int roll = 0;
		/// <summary>作成したブロック</summary>
		private Piece piece = null;

		/// <summary>I型用の回転計算</summary>
		private Pos[,,] revisePosI;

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
		/// 回転
		/// </summary>
		public int Roll {
			get { return roll; }
		}

		/// <summary>
		/// ブロック
		/// </summary>
		public Piece Piece {
			get { return piece; }
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public PlayerPiece() {
			// Kick table for RotateRule_ONE pieces, indexed [roll before turning, 0 when r is
			// positive and 1 when negative, attempt 0 to 3]. Each entry is an (x, y) shift that
			// Rotate tries in order after the unshifted turn fails.
			Pos[,,] p = new Pos[4, 2, 4];
			p[0, 0, 0] = new Pos(-2, 0);
			p[0, 0, 1] = new Pos(1, 0);
			p[0, 0, 2] = new Pos(1, -1);
			p[0, 0, 3] = new Pos(-1, 1);
			p[0, 1, 0] = new Pos(1, 0);
			p[0, 1, 1] = new Pos(-1, 0);
			p[0, 1, 2] = new Pos(-1, -2);
			p[0, 1, 3] = new Pos(2, 1);
			p[1, 0, 0] = new Pos(-1, 0);
			p[1, 0, 1] = new Pos(2, 0);
			p[1, 0, 2] = new Pos(-1, -2);
			p[1, 0, 3] = new Pos(2, 1);
			p[1, 1, 0] = new Pos(2, 0);
			p[1, 1, 1] = new Pos(-1, 0);
			p[1, 1, 2] = new Pos(2, -1);
			p[1, 1, 3] = new Pos(-1, 2);
			p[2, 0, 0] = new Pos(-2, 0);
			p[2, 0, 1] = new Pos(1, 0);
			p[2, 0, 2] = new Pos(-2, -1);
			p[2, 0, 3] = new Pos(1, 1);
			p[2, 1, 0] = new Pos(2, 0);
			p[2, 1, 1] = new Pos(-1, 0);
			p[2, 1, 2] = new Pos(2, -1);
			p[2, 1, 3] = new Pos(-1, 2);
			p[3, 0, 0] = new Pos(-2, 0);
			p[3, 0, 1] = new Pos(1, 0);
			p[3, 0, 2] = new Pos(-2, -1);
			p[3, 0, 3] = new Pos(1, 2);
			p[3, 1, 0] = new Pos(1, 0);
			p[3, 1, 1] = new Pos(-2, 0);
			p[3, 1, 2] = new Pos(1, -2);
			p[3, 1, 3] = new Pos(-2, 1);
			revisePosI = p;
		}

		/// <summary>
		/// ブロックを作成してるいるか
		/// </summary>
		/// <returns></returns>
		public bool IsCreated() {
			return (piece != null);
		}
		/// <summary>
		/// ブロックを生成する
		/// </summary>
		public void Create(Piece piece) {
			// The spawn column is the field width halved with integer division (FldX 10 gives 5).
			// Roll resets to 0, so the piece always starts in its base orientation.
			x = GL.FldX / 2;
			y = 1;
			if (piece.RotateRule == Piece.RotateRule_ONE) {
				// I型ブロックは上に付き出す
				y--;
			}
			roll = 0;
			this.piece = piece;
		}
		/// <summary>
		/// ブロックを削除する
		/// </summary>
		public void Remove() {
			piece = null;
		}
		/// <summary>
		/// ブロックを移動する
		/// </summary>
		/// <returns></returns>
		public bool Move(int x, int y, Field field) {
			if (piece == null) {
				return false;
			}
			// 一時変数に変換
			Parts[] parts = piece.GetParts(roll);
			// 移動
			foreach (Parts p in parts) {
				// The target is tested as the current position plus the requested offset, so calls
				// like Move(0, 1, field) or Move(-1, 0, field) step one cell.
				if (field.Get(this.x + x + p.Pos.X, this.y + y + p.Pos.Y) != 0) {
					return false;
				}
			}
			this.x += x;
			this.y += y;
			return true;
		}
		/// <summary>
		/// ブロックを回転する
		/// </summary>
		/// <returns></returns>
		public bool Rotate(int r, Field field) {
			if (piece == null) {
				return false;
			}
			// A zero turn succeeds without any field test.
			if (r == 0) {
				return true;
			}
			switch (piece.RotateRule) {
				case Piece.RotateRule_ONE: {
						// I型回転
						int dstRoll = (roll + r + 4) % 4;
						if (RotateSub(dstRoll, field) == true) {
							// 回転できたら描画を屈折させて終了
							roll = dstRoll;
							return true;
						}
						// まず縦または横に1つ移動してから回転できないか試す
						for (int i = 0; i < 4; i++) {
							// Only the first matching kick is applied. For example, roll 0 with r
							// = 1 tries the shifts (-2,0), (1,0), (1,-1) and (-1,1) in that order.
							int addX = revisePosI[roll, r > 0 ? 0 : 1, i].X;
							int addY = revisePosI[roll, r > 0 ? 0 : 1, i].Y;

							if (RotateSub(dstRoll, field, addX, addY) == true) {
								// 回転できたら描画を屈折させて終了
								roll = dstRoll;
								x += addX;
								y += addY;
								return true;
							}
						}
						return false;
					}
				// Pieces with this rule change only the roll value, with no field test, so this
				// turn never fails.
				case Piece.RotateRule_NONE: {
						// 回転無し
						roll = (roll + r + 4) % 4;
						return true;
					}
				default: {

						// 右回転
						int dstRoll = (roll + r + 4) % 4;
						// The kick order is: unshifted, then (reviseX, 0), then (reviseX, reviseY)
						// unless skipped, then (0, -2·reviseY), then (reviseX, -2·reviseY).
						// Position changes only by the shift that fits first.
						if (RotateSub(dstRoll, field) == true) {
							// 回転できたら描画を屈折させて終了
							roll = dstRoll;
							return true;
						}

						// reviseX is +1 for roll 1, for roll 0 turning negative and for roll 2
						// turning positive, and -1 otherwise. For example, roll 0 with r = 1 gives
						// -1.
						int reviseX = -1;
						if (roll == 1) {
							reviseX = 1;
						}
						if (roll == 0 && r < 0) {
							reviseX = 1;
						}
						if (roll == 2 && r > 0) {
							reviseX = 1;
						}

						// reviseY is -1 for even rolls and +1 for odd ones. The later shift of
						// reviseY * -2 is therefore +2 rows (downward, as larger y is the falling
						// side per IsDrop) from even rolls and -2 from odd ones.
						int reviseY = -1;
						if (roll % 2 == 1) {
							reviseY = 1;
						}



						// まず隣のブロックに接触していないか試す
						if (RotateSub(dstRoll, field, reviseX, 0)) {
							// 回転できたら描画を屈折させて終了
							roll = dstRoll;
							x += reviseX;
							return true;
						}

						// The diagonal attempt is skipped only for RotateSub SURPLUSE_Y pieces at
						// an even roll.
						if (piece.RotateRule != Piece.RotateRule_SURPLUSE_Y || roll % 2 != 0) {
							// 縦軸に起動が対称では無いブロック以外で実行
							// 次に斜め方向のブロックに接触していな派手試す
							if (RotateSub(dstRoll, field, reviseX, reviseY)) {
								// 回転できたら描画を屈折させて終了
								roll = dstRoll;
								x += reviseX;
								y += reviseY;
								return true;
							}
						}
						// 次に上に移動して試す
						if (RotateSub(dstRoll, field, 0, reviseY * -2)) {
							// 回転できたら座標を屈折させる
							roll = dstRoll;
							y += reviseY * -2;
							return true;
						}

						// 次に隣に移動しつつ上に移動して試す
						if (RotateSub(dstRoll, field, reviseX, reviseY * -2)) {
							// 回転できたら描画を屈折させて終了
							roll = dstRoll;
							x += reviseX;
							y += reviseY * -2;
							return true;
						}

						return false;
					}
			}
		}

		/// <summary>
		/// ブロックを回転する（中身）
		/// </summary>
		/// <returns></returns>
		private bool RotateSub(int r, Field field, int x = 0, int y = 0) {
			// 一時変数に変換
			Parts[] parts = piece.GetParts(r);
			// 回転できるか
			foreach (Parts p in parts) {
				// This tests the parts of the candidate roll r at the current position plus the
				// shift, and changes no state; the caller applies roll and shift only on success.
				if (field.Get(this.x + p.Pos.X + x, this.y + p.Pos.Y + y) != 0) {
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// ブロックが落下できるかどうか
		/// </summary>
		/// <returns>true:落下できる false:落下させない</returns>
		public bool IsDrop(Field field) {
			if (piece == null) {
				return false;
			}
			// 一時変数に変換
			Parts[] parts = piece.GetParts(roll);
			// 落下できるか
			foreach (Parts p in parts) {
				// This is the same test as Move(0, 1), but it is read-only.
				if (field.Get(x + p.Pos.X, y + 1 + p.Pos.Y) != 0) {
					return false;
				}
			}
			return true;
		}
		/// <summary>
		/// ブロックに差し障りがあるかどうか
		/// </summary>
		/// <returns>true:差し障りがある false:差し障りがない</returns>
		public bool IsCollision(Field field) {
			if (piece == null) {
				return false;
			}
			// 一時変数に変換
			Parts[] parts = piece.GetParts(roll);
			// 現在位置に障りがないか
			foreach (Parts p in parts) {
				// This checks the piece where it already stands, for example right after Create,
				// and returns on the first overlapping part.
				if (field.Get(x + p.Pos.X, y + p.Pos.Y) != 0) {
					return true;
				}
			}
			// 差し障りはない
			return false;
		}

		/// <summary>
		/// フィールドにブロックを反映する
		/// </summary>
		/// <returns>true:成功 false:失敗</returns>
		public bool SetPiece(Field field) {
			if (piece == null) {
				return false;
			}
			// 一時変数に変換
			Parts[] parts = piece.GetParts(roll);

			foreach (Parts p in parts) {
				// Each part's Data is written at its absolute cell without any overlap test; the
				// piece is still held afterwards until Remove is called.
				field.Set(x + p.Pos.X, y + p.Pos.Y, p.Data);
			}
			return true;
		}

		/// <summary>
		/// 描画
		/// </summary>
		public void Draw() {
			if (piece == null) {
				return;
			}
			BlockDrawer drawer = BlockDrawer.Instance;
			// ブロック描画
			Parts[] parts = piece.GetParts(roll);
			foreach (Parts p in parts) {
				// Parts are drawn in field cell coordinates; converting them to screen position is
				// left to BlockDrawer.
				drawer.Draw(x + p.Pos.X, y + p.Pos.Y, p.Data);
			}
		}
	}
}
