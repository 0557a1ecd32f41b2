/*
 * Checks lining, shaving, falling and the edge rules of Field on a fresh field.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace ThreeSeven
{
    public class FieldTest
    {
        static string Cells(List<Pos> list) => string.Join(" ", list.Select(p => p.X + "," + p.Y));

        [Fact]
        public void RunsAddingUpToSevenAreShavedAndAFallCanLineUpMore()
        {
            Field field = new Field();
            // Triples of x, y and number. After the shave, the 1s at 0,8 and 1,8 fall into row 9,
            // which then reads 1, 1, 6. From 0,9 the sum overshoots to 8; from 1,9 it is exactly
            // 7.
            int[] cells = { 0, 9, 3, 1, 9, 4, 2, 9, 6, 4, 9, 2, 4, 8, 5, 0, 8, 1, 1, 8, 1 };
            for (int i = 0; i < cells.Length; i += 3)
            {
                field.Set(cells[i], cells[i + 1], cells[i + 2]);
            }
            // 3+4 in row 9 and 5+2 in column 4; 4+6 and 1+1 are not 7
            Assert.Equal("0,9 1,9 4,8 4,9", Cells(field.Check()));
            field.Shave();
            Assert.Equal(0, field.Get(1, 9));
            Assert.Equal(6, field.Get(2, 9));
            field.Fall();
            Assert.Equal(0, field.Get(0, 8));
            // the fallen 1s now make 1+6 in row 9
            Assert.Equal("1,9 2,9", Cells(field.Check()));
        }

        [Fact]
        public void OutsideTheWallsAndBelowTheFloorIsFullAboveTheTopIsEmpty()
        {
            Field field = new Field();
            Assert.NotEqual(0, field.Get(-1, 5));
            Assert.NotEqual(0, field.Get(GL.FldX, 5));
            // y equal to GL.FldY is below the floor, so it reads as Wall.
            Assert.NotEqual(0, field.Get(2, GL.FldY));
            Assert.Equal(0, field.Get(2, -1));
        }
    }
}
