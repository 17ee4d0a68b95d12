using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
namespace LightCycles
{
    /// <summary>
    /// Мотоциклист: едет на клетку за кадр и оставляет след
    /// </summary>
    public class Player
    {
        /// <summary>
        /// Never reset, so the slot is count modulo three and follows creation order across rounds.
        /// </summary>
        static int count;//сколько мотоциклистов создано, каждый раунд создает их по порядку

        static readonly Point[] Starts = { new Point(60, 24), new Point(20, 24), new Point(40, 40) };
        static readonly Point[] Headings = { new Point(-1, 0), new Point(1, 0), new Point(0, -1) };
        static readonly Color[] Colors = { Color.Cyan, Color.Orange, Color.Lime };
        static readonly Keys[][] Controls = { new[] { Keys.Up, Keys.Left, Keys.Down, Keys.Right }, new[] { Keys.W, Keys.A, Keys.S, Keys.D }, new[] { Keys.I, Keys.J, Keys.K, Keys.L } };
        /// <summary>
        /// Indexed like each Controls row, so key k turns to Turns[k]. Reversing after the first
        /// move points at the rider's own last cell, which is marked, so it crashes.
        /// </summary>
        static readonly Point[] Turns = { new Point(0, -1), new Point(-1, 0), new Point(0, 1), new Point(1, 0) };//вверх, влево, вниз, вправо

        Point position;
        Point heading;
        Color color;
        Keys[] keys;
        Texture2D blank;

        public bool Alive { get; private set; }

        public Player(Game game)
        {
            int i = count++ % Starts.Length;//свой старт, курс, цвет и клавиши
            position = Starts[i];
            heading = Headings[i];
            color = Colors[i];
            keys = Controls[i];
            Alive = true;
            blank = game.Content.Load<Texture2D>("Blank");
        }

        public Grid Update(GameTime gameTime, KeyboardState KeyboardState, KeyboardState previousKeyboardState, Grid grid)
        {
            for (int k = 0; k < keys.Length; k++)
            {
                // Only a fresh press turns. If several keys are fresh in one frame, the last in
                // array order wins.
                if (KeyboardState.IsKeyDown(keys[k]) && previousKeyboardState.IsKeyUp(keys[k]))
                    heading = Turns[k];//поворачиваю, когда клавишу нажали
            }

            // The current cell is marked first so the start cell also becomes trail.
            grid.Mark(position, color);//след и на клетке старта
            Point next = position + heading;
            if (grid.IsFree(next))
            {
                position = next;
                // The new cell is marked at once, so a rider updated later in the same frame
                // crashes into it. Update order decides head-on meetings.
                grid.Mark(position, color);
            }
            else
            {
                // Position stays on the last free cell.
                Alive = false;//врезался в стену или след
            }
            return grid;
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(blank, Grid.CellRectangle(position), Color.White);//рисую мотоцикл
        }
    }
}
