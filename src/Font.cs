using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace XNAseries2
{
    /// <summary>
    /// Bitmap font: image/font holds the printable ASCII characters (space to '~') in a grid of
    /// 16 columns of 16x16 cells, row by row. Draws into g.spBatch, which the caller has begun.
    /// </summary>
    public class Font
    {
        const int CellSize = 16;
        const int Columns = 16;

        Texture2D texture;

        public void Init(Game1 g)
        {
            texture = g.TextureCache["image/font"];
        }

        public void Draw(Game1 g, string text, FontStyle style, int x, int y)
        {
            if (text == null)
                return;

            foreach (char c in text)
            {
                // Characters outside the sheet (space included) only advance the pen.
                if (c > ' ' && c <= '~')
                {
                    int cell = c - ' ';
                    Rectangle source = new Rectangle(cell % Columns * CellSize, cell / Columns * CellSize, CellSize, CellSize);
                    g.spBatch.Draw(texture, new Rectangle(x, y, CellSize, CellSize), source, Color.White);
                }
                x += CellSize;
            }
        }

        public void Draw(Game1 g, int value, FontStyle style, int x, int y)
        {
            Draw(g, value.ToString(), style, x, y);
        }
    }
}
