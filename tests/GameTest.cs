/*
 * Drives Game through Update alone, with no drawing. RunUntil counts Updates until a condition
 * holds and fails after 5000. Give replaces the entering piece with a kind-2 piece carrying the
 * chosen numbers.
 */
using System;
using Xunit;

namespace ThreeSeven
{
    public class GameTest
    {
        static int RunUntil(Game game, Func<bool> done)
        {
            int frames = 0;
            while (!done())
            {
                Assert.True(frames++ < 5000);
                game.Update();
            }
            return frames;
        }

        static Game Play()
        {
            Game game = new Game();
            game.Start();
            RunUntil(game, () => game.PlayerPiece.IsCreated());
            return game;
        }

        static void Give(Game game, params int[] num)
        {
            game.PlayerPiece.Create(new PieceFactory().CreatePiece(2, num));
        }

        static int End(Game game)
        {
            RunUntil(game, () => game.State != Game.State_READY && game.State != Game.State_PLAY);
            return game.State;
        }

        [Fact]
        public void AGivenPieceLandsLocksASecondLaterAndTheNextEntersHalfASecondAfter()
        {
            Game game = Play();
            Give(game, 1, 2, 4, 1);
            RunUntil(game, () => !game.PlayerPiece.IsDrop(game.Field));
            // The Update that landed the piece already ran FixedStart and one FixedPerform, so
            // GL.FPS - 1 more Updates finish the lock.
            Assert.Equal(GL.FPS - 1, RunUntil(game, () => !game.PlayerPiece.IsCreated()));
            Assert.Equal(1, game.Field.Get(2, 9));
            Assert.Equal(2, game.Field.Get(3, 9));
            Assert.Equal(4, game.Field.Get(2, 8));
            Assert.Equal(1, game.Field.Get(3, 8));
            Assert.Equal(GL.FPS / 2, RunUntil(game, () => game.PlayerPiece.IsCreated()));
        }

        [Fact]
        public void ALockThatLinesUpSevenShavesItRaisesTheLevelAndChains()
        {
            Game game = Play();
            game.Field.Set(0, 9, 5);
            game.Field.Set(1, 9, 3);
            game.Field.Set(1, 8, 2);
            // Landing as in the first test puts the 4 at 2,9, so row 9 reads 5, 3, 4, 1 and only
            // 3+4 lines up: +2. After the fall, the 2 and a 1 drop into row 9, where 5+2 lines up
            // for another +2, and the next piece adds 1.
            Give(game, 4, 1, 1, 1);
            int level = game.Level.Now;
            RunUntil(game, () => !game.PlayerPiece.IsCreated());
            // 3+4 in row 9
            Assert.Equal(level + 2, game.Level.Now);
            RunUntil(game, () => game.PlayerPiece.IsCreated());
            // the 2 falls beside the 5, then the next piece enters
            Assert.Equal(level + 2 + 2 + 1, game.Level.Now);
            Assert.Equal(0, game.Field.Get(0, 9));
            Assert.Equal(0, game.Field.Get(1, 9));
            Assert.Equal(1, game.Field.Get(2, 9));
        }

        [Fact]
        public void APieceThatCannotEnterEndsTheGame()
        {
            Game game = new Game();
            game.Start();
            // The field is filled after Start because Start replaces it. With rows 0 and 1 full,
            // the test expects the first piece to collide as it enters.
            for (int x = 0; x < GL.FldX; x++)
            {
                game.Field.Set(x, 0, 1);
                game.Field.Set(x, 1, 1);
            }
            Assert.Equal(Game.State_GAMEOVER, End(game));
        }

        [Fact]
        public void Level999ClearsTheGame()
        {
            Game game = new Game();
            game.Start();
            // 998 plus the 1 added when the first piece enters reaches 999, which is Level.Max.
            game.Level.Add(998);
            Assert.Equal(Game.State_CLEAR, End(game));
        }
    }
}
