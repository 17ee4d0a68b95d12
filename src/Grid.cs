using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
namespace LightCycles
{
    /// <summary>
    /// Сетка поля: стены по краю и следы мотоциклистов
    /// </summary>
    public class Grid
    {
        /// <summary>
        /// While the border walls stand, a one-cell step from an inside cell stays in range, so
        /// IsFree and Mark check no bounds.
        /// </summary>
        public const int Width = 80, Height = 48, CellSize = 10;//80x48 клеток по 10 px - экран 800x480

        /// <summary>
        /// Only Transparent counts as free; marking a cell Transparent frees it again.
        /// </summary>
        Color[,] cells = new Color[Width, Height];//цвет клетки, прозрачная - пустая

        Texture2D blank;//пустая текстура, тонирую ее цветом клетки

        public void CreateWallGrid()
        {
            for (int x = 0; x < Width; x++)
                for (int y = 0; y < Height; y++)
                    cells[x, y] = (x == 0 || y == 0 || x == Width - 1 || y == Height - 1) ? Color.Gray : Color.Transparent;//стены по краю, внутри пусто
        }

        public void LoadContent(ContentManager Content)
        {
            blank = Content.Load<Texture2D>("Blank");
        }

        public bool IsFree(Point cell)
        {
            return cells[cell.X, cell.Y] == Color.Transparent;
        }

        public void Mark(Point cell, Color color)
        {
            cells[cell.X, cell.Y] = color;//след мотоциклиста
        }

        public static Rectangle CellRectangle(Point cell)
        {
            // Cell (60,24) gives the pixel rectangle (600,240,10,10).
            return new Rectangle(cell.X * CellSize, cell.Y * CellSize, CellSize, CellSize);
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            for (int x = 0; x < Width; x++)
                for (int y = 0; y < Height; y++)
                    if (!IsFree(new Point(x, y)))
                        spriteBatch.Draw(blank, CellRectangle(new Point(x, y)), cells[x, y]);//рисую стену или след
        }
    }
}
