using DxLibDLL;

namespace ThreeSeven
{
	/// <summary>
	/// 背景
	/// </summary>
	class Background
	{
		/// <summary>背景ハンドル</summary>
		private int[] bgHandle;
		/// <summary>背景ハンドル2枚目</summary>
		private int bgHandle2;
		/// <summary>背景ハンドル3枚目</summary>
		private int bgHandle3;

		/// <summary>背景ディレクトリ</summary>
		private readonly string bgDir = "image";
		/// <summary>背景ファイル名</summary>
		private readonly string[] bgFile = new string[]	{ 
			"a0960_001093_m.jpg", "a0960_001150_m.jpg", 
			"a0960_001151_m.jpg", "a1070_000097_m.jpg" 
		};
		/// <summary>背景ファイル名2枚目</summary>
		private string bgFile2 = "FieldWindow.png";
		/// <summary>背景ファイル名3枚目</summary>
		private string bgFile3 = "information.png";

		/// <summary>現在の明るさ</summary>
		private int nowVol = 255;
		/// <summary>フェードの変化</summary>
		private int fadeVol = 0;
		/// <summary>描画している背景のタイプ</summary>
		private int drawKind = 0;
		/// <summary>描画する背景のタイプ</summary>
		private int drawNextKind = -1;

		/// <summary> フェード変化量 </summary>
		private readonly int fadeBaseVol = 8;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public Background() {
			// Sized from bgFile so each file name and its loaded handle share an index.
			bgHandle = new int[bgFile.Length];
		}
		/// <summary>
		/// 初期化処理
		/// </summary>
		/// <returns>成功:true 失敗:false</returns>
		public bool Init() {
			for (int i = 0; i < bgHandle.Length; i++) {
				// DxLib returns -1 on a load failure. Init stops at the first failure, and handles
				// already loaded stay held until finalization.
				int handle = DX.LoadGraph(bgDir + "\\" + bgFile[i]);
				if (handle == -1) {
					return false;
				}
				bgHandle[i] = handle;
			}

			bgHandle2 = DX.LoadGraph(bgDir + "\\" + bgFile2);
			if (bgHandle2 == -1) {
				return false;
			}
			bgHandle3 = DX.LoadGraph(bgDir + "\\" + bgFile3);
			if (bgHandle3 == -1) {
				return false;
			}

			return true;
		}
		/// <summary>
		/// 背景の設定
		/// </summary>
		/// <param name="kind">背景の種類</param>
		public void SetBGKind(int kind) {
			nowVol = 255;
			fadeVol = 0;
			drawKind = kind;
			drawNextKind = -1;
		}
		/// <summary>
		/// フェードアウトを開始する
		/// </summary>
		public void FadeOut() {
			fadeVol = -fadeBaseVol;
			drawNextKind = -1;
		}
		/// <summary>
		/// フェードインを開始する
		/// </summary>
		public void FadeIn(int kind = -1) {
			// With the default kind of -1, the fade-in raises brightness but Draw shows no
			// picture, because Draw skips any kind outside the handle array.
			nowVol = 0;
			fadeVol = fadeBaseVol;
			drawKind = kind;
			drawNextKind = -1;
		}
		/// <summary>
		/// 背景を変更する
		/// </summary>
		/// <param name="kind">背景の種類</param>
		public void FadeChange(int kind) {
			// Fades out from full brightness. Update swaps in drawNextKind once brightness drops
			// below 0, then fades back in. At 8 per frame that takes 32 frames each way (255 -
			// 32*8 = -1 and 0 + 32*8 = 256).
			nowVol = 255;
			fadeVol = -fadeBaseVol;
			drawNextKind = kind;
		}
		/// <summary>
		/// 描画処理
		/// </summary>
		public void Draw() {
			// Brightness applies only to the background picture. It is reset to full right after it,
			// so the window and information frames are never dimmed.
			DX.SetDrawBright(nowVol, nowVol, nowVol);
			if (drawKind >= 0 && drawKind < bgHandle.Length) {
				DX.DrawGraph(0, 0, bgHandle[drawKind], 0);
			}
			DX.SetDrawBright(255, 255, 255);

			DX.DrawGraph(20, 20, bgHandle2, 1);
			DX.DrawGraph(400, 0, bgHandle3, 1);
		}

		/// <summary>
		/// 状態の更新
		/// </summary>
		public void Update() {
			if (fadeVol == 0) {
				return;
			}

			nowVol += fadeVol;

			// The end of any fade-out becomes a fade-in of drawNextKind. After FadeOut that value
			// is -1, so the screen stays blank while brightness climbs back.
			if (nowVol < 0) {
				nowVol = 0;
				fadeVol = 0;
				drawKind = drawNextKind;
				drawNextKind = -1;
				fadeVol = fadeBaseVol;
			} else if (nowVol > 255) {
				nowVol = 255;
				fadeVol = 0;
			}
		}

		/// <summary>
		/// デストラクタ
		/// </summary>
		~Background() {
			// Releases every handle slot when the object is finalized, whether or not Init loaded
			// it.
			foreach (int handle in bgHandle) {
				DX.DeleteGraph(handle);
			}
			DX.DeleteGraph(bgHandle2);
			DX.DeleteGraph(bgHandle3);
		}
	}
}
