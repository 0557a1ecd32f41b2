using DxLibDLL;

namespace ThreeSeven
{
	/// <summary>
	/// 汎用メッセージ
	/// </summary>
	class Message
	{
		/// <summary> 表示する文字列 </summary>
		private string text;

		/// <summary> 文字フォントハンドル </summary>
		private int fontHandle;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public Message() {
			text = "";
			// A null name uses the default font, and -1 keeps the default thickness. The handle is
			// freed in the finalizer.
			fontHandle = DX.CreateFontToHandle(null, 24, -1, DX.DX_FONTTYPE_ANTIALIASING_EDGE);
		}

		/// <summary>
		/// デストラクタ
		/// </summary>
		~Message() {
			DX.DeleteFontToHandle(fontHandle);
		}

		/// <summary>
		/// 表示メッセージの設定
		/// </summary>
		/// <param name="msg">表示メッセージ</param>
		public void Set(string msg) {
			text = msg;
		}

		/// <summary>
		/// 描画
		/// </summary>
		public void Draw() {

			// Drawn every frame in white at a fixed position. An empty text shows nothing.
			DX.DrawStringToHandle(424, 24, text, 0xFFFFFF, fontHandle);
		}
	}
}
