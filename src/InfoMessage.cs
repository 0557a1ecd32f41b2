using DxLibDLL;

namespace ThreeSeven
{
	/// <summary>
	/// インフォメーションメッセージ
	/// </summary>
	class InfoMessage
	{
		/// <summary> インスタンス </summary>
		private static InfoMessage instance = new InfoMessage();

		/// <summary> 有効かどうか </summary>
		private bool enable = false;
		/// <summary> インフォメーションメッセージディレクトリ </summary>
		private string msgDir = "image";
		/// <summary> メッセージファイル名 </summary>
		private string[] msgFile = new string[] { "CHALLENGE_TIME.png" };
		/// <summary> メッセージハンドル </summary>
		private int[] msgHandle = new int[1];
		/// <summary> カウント </summary>
		private int count = 0;

		/// <summary>
		/// プロパティ
		/// </summary>
		public static InfoMessage Instance
		{
			get { return instance; }
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		private InfoMessage()
		{
		}

		/// <summary>
		/// 初期化処理
		/// </summary>
		/// <returns>成功:true 失敗:false</returns>
		public bool Init()
		{
			for (int i = 0; i < msgHandle.Length; i++) {
				int handle = DX.LoadGraph(msgDir + "\\" + msgFile[i]);
				if (handle == -1) {
					return false;
				}
				msgHandle[i] = handle;
			}
			return true;
		}

		/// <summary>
		/// インフォメーションメッセージを表示する
		/// </summary>
		/// <returns>常にtrue</returns>
		public bool Show()
		{
			enable = true;
			count = 0;
			return true;
		}

		/// <summary>
		/// 状態の更新
		/// </summary>
		public void Update()
		{
			// Runs even while disabled. The count keeps resetting every 7*GL.FPS + 1 frames and
			// has no visible effect.
			count++;
			if (count > GL.FPS * 7) {
				enable = false;
				count = 0;
			}
		}

		/// <summary>
		/// 描画処理
		/// </summary>
		public void Draw()
		{
			if (!enable) {
				return;
			}
			// Timeline at 60 FPS: frames 0-59 fade in, 60-359 fully shown, 360-419 fade out, 420
			// draws nothing, and Update disables at 421.
			if (count < GL.FPS) {
				// フェードイン
				int vol = (255 * count / GL.FPS);
				DX.SetDrawBlendMode(DX.DX_BLENDMODE_ALPHA, vol);
				DX.DrawGraph(20, 540, msgHandle[0], 1);
				// Blending is set back to opaque so later draws in the frame are not faded.
				DX.SetDrawBlendMode(DX.DX_BLENDMODE_NOBLEND, 0);
			} else if (count < GL.FPS + GL.FPS * 5) {
				// 常時
				DX.DrawGraph(20, 540, msgHandle[0], 1);
			} else if (count < GL.FPS + GL.FPS * 5 + GL.FPS) {
				// フェードアウト
				int vol = (255 * (GL.FPS - (count - (GL.FPS + GL.FPS * 5))) / GL.FPS);
				DX.SetDrawBlendMode(DX.DX_BLENDMODE_ALPHA, vol);
				DX.DrawGraph(20, 540, msgHandle[0], 1);
				DX.SetDrawBlendMode(DX.DX_BLENDMODE_NOBLEND, 0);
			}
		}
	}
}
