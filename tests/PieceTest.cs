/*
 * Builds single pieces through PieceFactory with the numbers 1 to 4 on an empty field. It checks
 * turning both ways, kicks off the walls, and that NextPiece never deals kinds 5 and 6, telling
 * kinds apart by their angle-0 shapes.
 */
using System.Linq;
using Xunit;

namespace ThreeSeven
{
    public class PieceTest
    {
        static PlayerPiece Spawn(int kind)
        {
            PlayerPiece piece = new PlayerPiece();
            piece.Create(new PieceFactory().CreatePiece(kind, new[] { 1, 2, 3, 4 }));
            return piece;
        }

        [Theory]
        [InlineData(1)] // RotateRule_ONE
        [InlineData(2)] // RotateRule_NONE
        [InlineData(3)] // RotateRule_SURPLUSE_Y
        [InlineData(4)] // RotateRule_NORMAL
        public void EachRotateRuleTurnsBothWays(int kind)
        {
            Field field = new Field();
            PlayerPiece piece = Spawn(kind);
            // Turning left from roll 0 wraps to 3, and turning right brings it back to 0.
            Assert.True(piece.Rotate(-1, field));
            Assert.Equal(3, piece.Roll);
            Assert.True(piece.Rotate(1, field));
            Assert.Equal(0, piece.Roll);
        }

        [Fact]
        public void TurningAgainstAWallKicksAway()
        {
            Field field = new Field();
            PlayerPiece i = Spawn(1);
            i.Rotate(1, field);
            i.Move(1, 0, field);
            Assert.True(i.Rotate(-1, field));
            Assert.Equal(2, i.X);

            PlayerPiece l = Spawn(4);
            l.Rotate(1, field);
            l.Move(-2, 0, field);
            Assert.True(l.Rotate(1, field));
            Assert.Equal(1, l.X);
            Assert.Equal(2, l.Roll);
        }

        /// <summary>
        /// Only positions at angle 0 are compared, so the numbers passed in don't matter and new
        /// int[4] is enough.
        /// </summary>
        static string Shape(Piece p) => string.Join(" ", p.GetParts(0).Select(e => e.Pos.X + "," + e.Pos.Y));

        [Fact]
        public void NextPieceNeverGivesKinds5And6()
        {
            PieceFactory factory = new PieceFactory();
            string[] banned = { Shape(factory.CreatePiece(5, new int[4])), Shape(factory.CreatePiece(6, new int[4])) };
            NextPiece next = new NextPiece();
            next.Init();
            for (int i = 0; i < 500; i++)
            {
                Assert.DoesNotContain(Shape(next.Next()), banned);
            }
        }
    }
}
