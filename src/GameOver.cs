using DxLibDLL;

namespace ThreeSeven
{
	/// <summary>
	/// ゲームオーバー
	/// </summary>
	class GameOver
	{
		/// <summary> ゲームオーバー表示中かどうか </summary>
		private bool enable = false;
		/// <summary> カウント </summary>
		private int count = 0;
		/// <summary> 種類 </summary>
		private int kind = 0;

		/// <summary> フォントドロアー </summary>
		private FontDrawer fd = FontDrawer.Instance;

		/// <summary>
		/// ゲームオーバーを表示する
		/// </summary>
		/// <returns>常にtrue</returns>
		public bool Show(int kind)
		{
			enable = true;
			count = 0;
			this.kind = kind;
			return true;
		}

		/// <summary>
		/// 状態の更新
		/// </summary>
		public void Update()
		{
		}
		/// <summary>
		/// 描画処理
		/// </summary>
		public void Draw()
		{
			if (!enable) {
				return;
			}
			// Kind 0 uses font 0 at a 36-pixel pitch, and kind 1 uses font 1 at 18 pixels so nine
			// letters fit. Any other kind draws nothing.
			switch (kind) {
			case 0: {
					// GAME OVER
					string str = "GAME";
					for (int i = 0; i < str.Length; i++) {
						fd.Draw(65 + i * 36, 240, 0, str[i]);
					}
					str = "OVER";
					for (int i = 0; i < str.Length; i++) {
						fd.Draw(65 + i * 36, 290, 0, str[i]);
					}
				}
				break;
			case 1: {
					// ALL CLEAR
					string str = "EXCELLENT";
					for (int i = 0; i < str.Length; i++) {
						fd.Draw(55 + i * 18, 240, 1, str[i]);
					}
					str = "ALL CLEAR";
					for (int i = 0; i < str.Length; i++) {
						fd.Draw(55 + i * 18, 290, 1, str[i]);
					}
				}
				break;
			}
		}
	}
}
