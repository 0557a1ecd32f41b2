/*
 * Supplies the sequence of pieces and draws a preview of the next three. Fourteen slots act as two
 * batches of seven: Next hands out the upper batch by cursor, and once that batch is used up,
 * Reset moves the lower batch up and builds a fresh lower batch. Init must run before Next or
 * Draw, because it primes the histories and fills both batches. GetKind and GetNum each remember
 * their last four results and retry draws to avoid repeating them.
 */
using System;

using DxLibDLL;

namespace ThreeSeven
{
    class NextPiece
    {
        private Random rand = new Random();
        private int[] kindHist = new int[4];
        private int[] numHist = new int[4];
        private Piece[] pieceList = new Piece[7 + 7];
        private PieceFactory pieceFactory = new PieceFactory();
        private int cursor;

        public void Init()
        {
            // GetKind never produces kinds 5 and 6, so seeding the kind history with them leaves
            // the first picks unrestricted.
            kindHist[0] = 5;
            kindHist[1] = 6;
            kindHist[2] = 5;
            kindHist[3] = 6;
            numHist[0] = 4;
            numHist[1] = 5;
            numHist[2] = 6;
            numHist[3] = 7;

            cursor = 0;
            // The first call fills only the lower batch and copies nulls into the upper one; the
            // second moves that batch up and fills the lower one.
            Reset();
            Reset();
        }

        private int GetKind()
        {
            int a = 0;

            int i = 0;
            while (true)
            {
                // Yields 1 to 7; the rejected values 5 and 6 do not count toward the retry limit.
                a = rand.Next(1, 8);

                // 「囲み9」と「囲み12」は出現させない
                if (a == 5 || a == 6)
                {
                    continue;
                }

                bool repeated = false;
                foreach (int kind in kindHist)
                {
                    if (kind == a) { repeated = true; }
                }
                if (!repeated)
                {
                    break;
                }

                i++;
                // After six draws that hit the history, the last one is kept even though it
                // repeats.
                if (i >= 6)
                {
                    break;
                }
            }

            // Shifts the history left and appends the new kind, so it always holds the four most
            // recent picks.
            for (int j = 0; j < kindHist.Length - 1; j++)
            {
                kindHist[j] = kindHist[j + 1];
            }
            kindHist[kindHist.Length - 1] = a;

            return a;
        }

        private int GetNum()
        {
            int a = 0;

            // If all six tries repeat a recent number, the sixth draw is used anyway.
            for (int i = 0; i < 6; i++)
            {
                // 重複は出にくい乱数
                int[] co = { 1, 1, 1, 2, 2, 2, 3, 3, 3, 4, 4, 5, 5, 6, 6, 7 };
                // Sixteen weighted entries: 1 to 3 each come up with probability 3/16, 4 to 6 with
                // 2/16, and 7 with 1/16.
                a = co[rand.Next(4 * 4)];

                bool repeated = false;
                foreach (int num in numHist)
                {
                    if (num == a)
                    {
                        repeated = true;
                    }
                }
                if (!repeated)
                {
                    break;
                }
            }

            for (int j = 0; j < numHist.Length - 1; j++)
            {
                numHist[j] = numHist[j + 1];
            }
            numHist[numHist.Length - 1] = a;

            return a;
        }

        // 次のピースの材料で新しいピースをつくる
        private void Reset()
        {
            Piece[] tempPiece = new Piece[7];

            for (int i = 0; i < 7; i++)
            {
                // 堆積ブロックの種類
                int kind = GetKind();

                // 堆積ブロックに組み込まれる数字
                int[] num = new int[4];
                for (int j = 0; j < num.Length; j++)
                {
                    num[j] = GetNum();
                }

                // ピースを生成して一時バッファに格納
                tempPiece[i] =
                    pieceFactory.CreatePiece(kind, num);
            }

            // ピースリストの下半分を上に
            for (int i = 0; i < 7; i++)
            {
                pieceList[i] = pieceList[i + 7];
            }

            // 一時バッファのピースを下に
            for (int i = 0; i < 7; i++)
            {
                pieceList[7 + i] = tempPiece[i];
            }

            cursor = 0;
        }

        public Piece Next()
        {
            // The cursor reaches 7 once the upper batch has been handed out; Reset then advances
            // to the next batch and returns the cursor to 0.
            if (cursor >= 7)
            {
                Reset();
            }
            return pieceList[cursor++];
        }

        public void Draw()
        {
            BlockDrawer bd = BlockDrawer.Instance;

            // Returns without drawing if Init has not yet filled the list.
            if (pieceList[cursor] == null)
            {
                return;
            }
            Piece p = pieceList[cursor];

            Parts[] prt = p.GetParts(0);
            foreach (Parts e in prt)
            {
                bd.DrawNext(e.Pos.X, e.Pos.Y, e.Data, p.RotateRule);
            }

            // The cursor is at most 7 here, so cursor + 1 + i reaches at most slot 9 of 14.
            for (int i = 0; i < 2; i++)
            {
                if (pieceList[cursor + 1 + i] == null)
                {
                    return;
                }
                Piece p2 = pieceList[cursor + 1 + i];

                Parts[] prt2 = p2.GetParts(0);
                foreach (Parts e in prt2)
                {
                    bd.DrawNext2(e.Pos.X, e.Pos.Y, e.Data, p2.RotateRule, i);
                }
            }
        }
    }
}
