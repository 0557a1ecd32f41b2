namespace ThreeSeven
{
	/// <summary>
	/// プレイヤーブロックの状態
	/// </summary>
	class PlayerPieceStatus
	{
		/// <summary>スライドカウント</summary>
		private int slideCount = 0;
		/// <summary>スライドを決定したかどうかのフラグ</summary>
		private bool slideKeyDown = false;
		/// <summary>次を表示するまで</summary>
		private int nextWaitCount = 0;
		/// <summary>揃ったブロックを消すまで</summary>
		private int shavingWaitCount = 0;
		/// <summary>固定するまで</summary>
		private int fixedWaitCount = 0;
		/// <summary>固定するキーを押したかどうかのフラグ</summary>
		private bool fixedKeyDown = false;
		/// <summary>落下するまで</summary>
		private int fallWaitCount = 0;


		/// <summary>
		/// スライドするまでのカウント
		/// </summary>
		public int SlideCount {
			get { return slideCount; }
		}

		/// <summary>
		/// 次のブロックを表示するまでのカウント
		/// </summary>
		public int NextWaitCount {
			get { return nextWaitCount; }
		}

		/// <summary>
		/// 揃ったブロックを消すまでのカウント
		/// </summary>
		public int ShavingWaitCount {
			get { return shavingWaitCount; }
		}

		/// <summary>
		/// 固定するまでのカウント
		/// </summary>
		public int FixedWaitCount {
			get { return fixedWaitCount; }
		}

		/// <summary>
		/// 落下するまでのカウント
		/// </summary>
		public int FallWaitCount {
			get { return fallWaitCount; }
		}

		/// <summary>
		/// カウントのリセット
		/// </summary>
		public void ResetCount() {
			slideCount = 0;
			slideKeyDown = false;
			nextWaitCount = 0;
			shavingWaitCount = 0;
			fixedWaitCount = 0;
			fallWaitCount = 0;
		}

		/// <summary>
		/// スライドする状態か
		/// </summary>
		/// <returns>true:スライドする状態 false:待ち状態</returns>
		public bool IsSlide() {
			return (slideCount >= 1000);
		}

		/// <summary>
		/// スライドの状態を更新
		/// </summary>
		/// <param name="level">現在のレベル</param>
		/// <returns>true:スライドする状態 false:待ち状態</returns>
		public bool SlidePerform(Level level) {
			if (level.Now < 200) {
				// slideCount is in thousandths of a slide, so 1000 means one slide step. For
				// example, at 60 FPS this adds 8 per frame, giving one slide every 125 frames.
				slideCount += 500 / GL.FPS; 
			} else if (level.Now < 500) {
				int select0 = (1000 / GL.FPS);			// レベル200
				int select1 = (4000 / GL.FPS);			// レベル500
				int now = level.Now - 200;
				// vol is the position within the 300-level span in parts of 10000. For example, at
				// level 350 and 60 FPS: vol = 5000, and 16 + (66 - 16) * 5000 / 10000 = 41 per
				// frame.
				int vol = now * 10000 / 300;
				int select = select0 + (select1 - select0) * vol / 10000;
				slideCount += select;
			} else if (level.Now < 800) {
				int select0 = 4000 / GL.FPS;			// レベル500
				// By level 800 the gain reaches 1000 per frame, which is one slide every frame.
				int select1 = 1000;						// レベル800
				int now = level.Now - 500;
				int vol = now * 10000 / 300;
				int select = select0 + (select1 - select0) * vol / 10000;
				slideCount += select;
			} else {
				// Sets 200 slides' worth at once every frame. From this level on, movement is
				// effectively instant.
				slideCount = 1000 * 200;
			}

			if (slideKeyDown) {
				// スライドキーを押したら・・・
				if (slideCount < 1000) {
					slideCount = 1000;
				}
				slideKeyDown = false;
			}

			if (IsSlide()) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// スライド状態のリセット
		/// </summary>
		public void SlideReset() {
			slideCount = 0;
			slideKeyDown = false;
		}

		/// <summary>
		/// スライドを消費する
		/// </summary>
		public void SlideDrop() {
			// Spends one slide. The caller can repeat while IsSlide holds to make several moves in
			// one frame.
			slideCount -= 1000;
		}

		/// <summary>
		/// スライド状態でキーを押す
		/// </summary>
		public void SlideKeyDown() {
			slideKeyDown = true;
		}

		/// <summary>
		/// 固定しているかどうか
		/// </summary>
		/// <returns>true:固定中</returns>
		public bool IsFixing() {
			return (fixedWaitCount > 0);
		}

		/// <summary>
		/// 固定する動作を進める
		/// </summary>
		/// <returns>true:固定中</returns>
		public bool FixedPerform() {
			// fixedKeyDown is cleared only by FixedStart. Once pressed, every later call ends
			// fixing at once.
			if (fixedKeyDown) {
				// 固定キーを押したら・・・
				fixedWaitCount = 0;
			}
			// カウントダウン
			if (fixedWaitCount > 0) {
				fixedWaitCount--;
			}
			return IsFixing();
		}

		/// <summary>
		/// 固定カウントの開始
		/// </summary>
		/// <param name="level">現在のレベル</param>
		public void FixedStart(Level level) {
			// Lock delay is one second's worth of frames.
			fixedWaitCount = GL.FPS;
			fixedKeyDown = false;
		}

		/// <summary>
		/// 固定状態でキーを押す
		/// </summary>
		public void FixedKeyDown() {
			fixedKeyDown = true;
		}

		/// <summary>
		/// 次を出すかどうか
		/// </summary>
		/// <returns>true:待ち処理を行う</returns>
		public bool IsNext() {
			return (nextWaitCount <= 0);
		}

		/// <summary>
		/// 次を出す場合の処理
		/// </summary>
		/// <param name="level">現在のレベル</param>
		public bool NextPerform(Level level) {

			// Right after a reset the count is 0, so the first call returns true at once. After
			// that it waits GL.FPS / 2 calls. IsNext turns false again as soon as this returns
			// true.
			nextWaitCount--;
			if (nextWaitCount <= 0) {
				nextWaitCount = (GL.FPS / 2);
				return true;
			}
			return false;
		}

		/// <summary>
		/// 揃ったブロックを消し中かどうか
		/// </summary>
		/// <returns>true:消し中</returns>
		public bool IsShaving() {
			return (shavingWaitCount > 0);
		}

		/// <summary>
		/// 揃ったブロックを消す動作を進める
		/// </summary>
		public void ShavingPerform() {
			if (shavingWaitCount > 0) {
				shavingWaitCount--;
			}
		}

		/// <summary>
		/// 消去カウントの開始
		/// </summary>
		/// <param name="level">現在のレベル</param>
		public void ShavingStart(Level level) {
			shavingWaitCount = (GL.FPS);
		}

		/// <summary>
		/// 落下待ちかどうか
		/// </summary>
		/// <returns>true:落下待ち</returns>
		public bool IsFallWait() {
			return (fallWaitCount > 0);
		}

		/// <summary>
		/// 落下待ちの動作を進める
		/// </summary>
		public void FallWaitPerform() {
			if (fallWaitCount > 0) {
				fallWaitCount--;
			}
		}

		/// <summary>
		/// 落下待ちカウントの開始
		/// </summary>
		/// <param name="level">現在のレベル</param>
		public void FallStart(Level level) {
			// Fall wait is a quarter second of frames.
			fallWaitCount = GL.FPS / 4;
		}
	}
}
