/*
 * Runs the game as a state machine. Enter on the title starts a READY countdown and then play.
 * Play ends in game over when a piece collides as it enters, or in clear at Level.Max, and Enter
 * then goes back to the title. Update reads the keys, advances the effects common to every state
 * and then the current state. During play each frame handles one phase: the shaving wait, the fall
 * wait, bringing in the next piece, or moving, sliding and locking the current one.
 */
using System.Collections.Generic;

using DxLibDLL;

namespace ThreeSeven
{
	/// <summary>
	/// ゲーム全体の進行（タイトル、READY、プレイ、ゲームオーバー）
	/// </summary>
	class Game
	{
		/// <summary>状態：タイトル</summary>
		public const int State_TITLE = 0;
		/// <summary>状態：READY/GO</summary>
		public const int State_READY = 1;
		/// <summary>状態：プレイ中</summary>
		public const int State_PLAY = 2;
		/// <summary>状態：ゲームオーバー（GameOverの種類0）</summary>
		public const int State_GAMEOVER = 3;
		/// <summary>状態：オールクリア（GameOverの種類1）</summary>
		public const int State_CLEAR = 4;

		/// <summary>背景が変わるレベル</summary>
		private readonly int[] bgLevel = { 200, 500, 800 };

		private Background background = new Background();
		private GameMenu gameMenu = new GameMenu();
		private Message message = new Message();
		private Ready ready = new Ready();
		private GameOver gameOver = new GameOver();
		private TimeDisplay timeDisplay = new TimeDisplay();
		private HelpPiece helpPiece = new HelpPiece();
		private ShavingBlockManager shavingBlockManager = new ShavingBlockManager();
		private NextPiece nextPiece = new NextPiece();
		private PlayerPiece playerPiece = new PlayerPiece();
		private PlayerPieceStatus status = new PlayerPieceStatus();
		private Field field = new Field();
		private Level level = new Level();

		/// <summary>状態</summary>
		private int state = State_TITLE;
		/// <summary>READY/GOが終わるまで</summary>
		private int readyCount = 0;
		/// <summary>今のフレームで押されているキー</summary>
		private bool[] keyNow = new bool[256];
		/// <summary>前のフレームで押されていたキー</summary>
		private bool[] keyOld = new bool[256];

		/// <summary>
		/// 状態
		/// </summary>
		public int State {
			get { return state; }
		}

		/// <summary>
		/// フィールド
		/// </summary>
		public Field Field {
			get { return field; }
		}

		/// <summary>
		/// レベル
		/// </summary>
		public Level Level {
			get { return level; }
		}

		/// <summary>
		/// プレイヤーブロック
		/// </summary>
		public PlayerPiece PlayerPiece {
			get { return playerPiece; }
		}

		/// <summary>
		/// 画像の読み込み
		/// </summary>
		/// <returns>成功:true 失敗:false</returns>
		public bool Init() {
			// && stops at the first loader that fails, so the loaders after it don't run and false
			// is returned.
			return FontDrawer.Instance.Init() && ShavingBlockDrawer.Instance.Init()
				&& InfoMessage.Instance.Init() && background.Init() && BlockDrawer.Instance.Init();
		}

		/// <summary>
		/// ゲームを始める（Enter）
		/// </summary>
		public void Start() {
			// Field and Level are replaced, not cleared, so references taken from the Field or
			// Level properties before Start still point at the old ones.
			field = new Field();
			level = new Level();
			playerPiece.Remove();
			nextPiece.Init();
			status.ResetCount();
			timeDisplay.Start();
			background.FadeIn(0);
			ready.Show();
			readyCount = GL.FPS * 2;
			message.Set("LEVEL " + level.Now);
			state = State_READY;
		}

		/// <summary>
		/// 状態の更新（毎フレーム）
		/// </summary>
		public void Update() {
			// keyOld takes last frame's value before keyNow is read, so IsPush is true only on the
			// frame a key goes down.
			for (int k = 0; k < keyNow.Length; k++) {
				keyOld[k] = keyNow[k];
				keyNow[k] = DX.CheckHitKey(k) != 0;
			}
			background.Update();
			shavingBlockManager.Update();
			InfoMessage.Instance.Update();

			switch (state) {
			case State_TITLE:
				gameMenu.Update();
				if (IsPush(DX.KEY_INPUT_RETURN)) {
					Start();
				}
				break;
			case State_READY:
				ready.Update();
				readyCount--;
				if (readyCount <= 0) {
					state = State_PLAY;
				}
				break;
			case State_PLAY:
				timeDisplay.Perform();
				Play();
				break;
			default:
				gameOver.Update();
				if (IsPush(DX.KEY_INPUT_RETURN)) {
					// タイトルへ戻る
					background.SetBGKind(0);
					state = State_TITLE;
				}
				break;
			}
		}

		/// <summary>
		/// キーを押した瞬間かどうか
		/// </summary>
		private bool IsPush(int key) {
			return keyNow[key] && !keyOld[key];
		}

		/// <summary>
		/// プレイ中の1フレーム
		/// </summary>
		private void Play() {
			// While shaving or falling, the frame ends early and no input is read. Shave runs only
			// on the frame the wait runs out.
			if (status.IsShaving()) {
				status.ShavingPerform();
				if (!status.IsShaving()) {
					field.Shave();
					status.FallStart(level);
				}
				return;
			}
			if (status.IsFallWait()) {
				status.FallWaitPerform();
				if (!status.IsFallWait()) {
					// 落とした後にもう一度揃ったか調べる（連鎖）
					field.Fall();
					Check();
				}
				return;
			}
			// NextPerform holds the next piece back until its wait is over. Each piece that enters
			// adds one level, which can reach Level.Max and end the game, hence the state check
			// below.
			if (!playerPiece.IsCreated()) {
				if (!status.NextPerform(level)) {
					return;
				}
				playerPiece.Create(nextPiece.Next());
				status.SlideReset();
				if (playerPiece.IsCollision(field)) {
					End(State_GAMEOVER);
					return;
				}
				AddLevel(1);
				if (state != State_PLAY) {
					return;
				}
			}

			// Left, right and the turns act once per press. Down counts on every held frame, but
			// only while the piece can still drop.
			if (IsPush(DX.KEY_INPUT_LEFT)) {
				playerPiece.Move(-1, 0, field);
			}
			if (IsPush(DX.KEY_INPUT_RIGHT)) {
				playerPiece.Move(1, 0, field);
			}
			if (IsPush(DX.KEY_INPUT_Z)) {
				playerPiece.Rotate(-1, field);
			}
			if (IsPush(DX.KEY_INPUT_X)) {
				playerPiece.Rotate(1, field);
			}
			if (keyNow[DX.KEY_INPUT_DOWN] && playerPiece.IsDrop(field)) {
				status.SlideKeyDown();
			}

			status.SlidePerform(level);
			// A slide can drop the piece several rows in one frame. When the piece reaches ground
			// the slide is reset.
			while (status.IsSlide()) {
				if (!playerPiece.IsDrop(field)) {
					status.SlideReset();
					break;
				}
				playerPiece.Move(0, 1, field);
				status.SlideDrop();
			}

			if (playerPiece.IsDrop(field)) {
				return;
			}
			// 着地したら固定を待つ
			if (!status.IsFixing()) {
				status.FixedStart(level);
			}
			if (keyNow[DX.KEY_INPUT_DOWN]) {
				status.FixedKeyDown();
			}
			// When the lock wait ends, the piece is written into the field, removed and checked.
			// The next piece then comes in through the entry step above.
			if (!status.FixedPerform()) {
				playerPiece.SetPiece(field);
				playerPiece.Remove();
				Check();
			}
		}

		/// <summary>
		/// 揃ったブロックに印を付け、消すのを待ち始める
		/// </summary>
		private void Check() {
			List<Pos> lined = field.Check();
			if (lined.Count == 0) {
				return;
			}
			// The level rises by the number of cells lined, so a 3 beside a 4 gives +2.
			foreach (Pos p in lined) {
				shavingBlockManager.Add(p.X, p.Y);
			}
			status.ShavingStart(level);
			AddLevel(lined.Count);
		}

		/// <summary>
		/// レベルを上げる。200、500、800を越えたら背景を変え、999でクリア
		/// </summary>
		private void AddLevel(int value) {
			// old is read before Add so each threshold fires once, on the call that crosses it.
			// Example: 199 + 2 = 201 crosses 200 and calls FadeChange(1). One large add can cross
			// several thresholds.
			int old = level.Now;
			level.Add(value);
			message.Set("LEVEL " + level.Now);
			for (int i = 0; i < bgLevel.Length; i++) {
				if (old < bgLevel[i] && level.Now >= bgLevel[i]) {
					background.FadeChange(i + 1);
					if (i == bgLevel.Length - 1) {
						InfoMessage.Instance.Show();
					}
				}
			}
			if (level.Now >= Level.Max) {
				End(State_CLEAR);
			}
		}

		/// <summary>
		/// ゲームを終える
		/// </summary>
		private void End(int state) {
			this.state = state;
			// state - State_GAMEOVER gives 0 for game over and 1 for clear.
			gameOver.Show(state - State_GAMEOVER);
			background.FadeOut();
		}

		/// <summary>
		/// 描画処理
		/// </summary>
		public void Draw() {
			background.Draw();
			// The play area is hidden on the title. The message and InfoMessage draw in every
			// state, InfoMessage last so it lies on top.
			if (state != State_TITLE) {
				field.Draw();
				helpPiece.Draw(playerPiece, field);
				playerPiece.Draw();
				nextPiece.Draw();
				shavingBlockManager.Draw();
				timeDisplay.Draw();
			}
			message.Draw();
			switch (state) {
			case State_TITLE:
				gameMenu.Draw();
				break;
			case State_READY:
				ready.Draw();
				break;
			case State_GAMEOVER:
			case State_CLEAR:
				gameOver.Draw();
				break;
			}
			InfoMessage.Instance.Draw();
		}
	}
}
