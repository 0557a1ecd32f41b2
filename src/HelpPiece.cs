/*
 * Draws a landing preview of the player's piece by pushing a row offset down until a part would
 * hit a nonzero field cell, then drawing every part with DrawH.
 */
using DxLibDLL;

namespace ThreeSeven
{
	/// <summary>
	/// 予告ブロック
	/// </summary>
	class HelpPiece
	{

		/// <summary>
		/// 描画
		/// </summary>
		public void Draw(PlayerPiece playerPiece, Field field)
		{
			if (playerPiece.Piece == null) {
				return;
			}

			BlockDrawer drawer = BlockDrawer.Instance;
			Parts[] parts = playerPiece.Piece.GetParts(playerPiece.Roll);

			int move = 1;
			bool loop = true;
			while (loop) {
				foreach (Parts p in parts) {
					if (field.Get(playerPiece.X + p.Pos.X, playerPiece.Y + p.Pos.Y + move) != 0) {
						// ブロックがあったら抜ける
						loop = false;
						// Back to the last free offset; if the row just below is already blocked,
						// move ends at 0 and the preview overlaps the piece.
						move--;
						break;
					}
				}
				if (loop) {
					move++;
				}
			}

			foreach (Parts p in parts) {
				drawer.DrawH(playerPiece.X + p.Pos.X, playerPiece.Y + p.Pos.Y + move, p.Data);
			}
		}
	}
}
