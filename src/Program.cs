/*
 * Opens a GL.ScrX by GL.ScrY window that draws to the back buffer and loads the pictures through
 * Game.Init. It then runs one Update and one Draw per flip until the window closes or Esc is held,
 * and returns 1 if setup fails.
 */
using System;

using DxLibDLL;

namespace ThreeSeven
{
	/// <summary>
	/// 起動
	/// </summary>
	static class Program
	{
		/// <summary>
		/// ウィンドウを開き、閉じるかEscを押すまでゲームを動かす
		/// </summary>
		[STAThread]
		static int Main() {
			DX.ChangeWindowMode(DX.TRUE);
			DX.SetGraphMode(GL.ScrX, GL.ScrY, 32);
			if (DX.DxLib_Init() == -1) {
				return 1;
			}
			DX.SetDrawScreen(DX.DX_SCREEN_BACK);

			Game game = new Game();
			if (!game.Init()) {
				Console.Error.WriteLine("Could not load the pictures in image/");
				DX.DxLib_End();
				return 1;
			}

			while (DX.ProcessMessage() == 0 && DX.CheckHitKey(DX.KEY_INPUT_ESCAPE) == 0) {
				DX.ClearDrawScreen();
				game.Update();
				game.Draw();
				DX.ScreenFlip();
			}

			DX.DxLib_End();
			return 0;
		}
	}
}
