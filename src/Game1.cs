using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
namespace LightCycles
{
    /// <summary>
    /// This is the main type for your game.
    /// </summary>
    public class Game1 : Game
    {
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;

        KeyboardState previousKeyboardState;//сохраняю предыдущее состояние клавиатуры, чтобы сравнить, что клавиша была нажата, потом отпущена.

        enum GameState//состоянивя игры
        {
            TitleScreen,
            Playing,
            GameOver,
            Paused
        }
        GameState currentGameState = GameState.TitleScreen;

        Grid grid=new Grid();//сетка и стартовые стены поля

        Player[] players;//массив мотоциклистов

        int numbPlayers = 3;


        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
            graphics.IsFullScreen = true;
            TargetElapsedTime = TimeSpan.FromSeconds(1.0 / 30.0);
        }

        /// <summary>
        /// Используется так, чтобы затеняемый класс мог инициализировать себя:
        /// инициализация сетки стены уровня
        /// </summary>
        protected override void Initialize()
        {
            grid.CreateWallGrid();
            base.Initialize();
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch?.Dispose();//новый раунд заменяет прежний
            spriteBatch = new SpriteBatch(GraphicsDevice);

            players = new Player[numbPlayers];

            for (int i = 0; i < numbPlayers; i++)
            {
                players[i] = new Player(this);
            }

            // The seed gives the first release check a real earlier state to compare against.
            previousKeyboardState = Keyboard.GetState();//заполняю нач состояние клавиатуры.

            grid.LoadContent(Content);
        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// content.
        /// </summary>
        protected override void UnloadContent()
        {
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
         switch (currentGameState)
         {
             case GameState.TitleScreen: this.IsMouseVisible = true;//показываю реальную мышь темру и обновляю
                 UpdateTitleScreen(gameTime);
                 break;
             case GameState.Playing:UpdateGamePlaying(gameTime); break;
             case GameState.GameOver:UpdateGameOver(gameTime); break;
             case GameState.Paused:UpdatePaused(gameTime); break;
             default:
                 break;
         }
            base.Update(gameTime);
        }

        private void UpdateTitleScreen(GameTime gameTime)
        {
            KeyboardState KeyboardState = Keyboard.GetState();
            if (previousKeyboardState.IsKeyDown(Keys.Space) && KeyboardState.IsKeyUp(Keys.Space))//пробел начинает раунд
            {
                currentGameState = GameState.Playing;
            }
            previousKeyboardState = KeyboardState;
        }

        private void UpdatePaused(GameTime gameTime)
        {
            KeyboardState KeyboardState = Keyboard.GetState();

            // The toggle fires on release rather than on press, so holding P does not flip the
            // pause on every frame.
            if (previousKeyboardState.IsKeyDown(Keys.P)&&KeyboardState.IsKeyUp(Keys.P))
            {
                currentGameState = GameState.Playing;
            }
            previousKeyboardState = KeyboardState;
        }

        private void UpdateGameOver(GameTime gameTime)
        {
            KeyboardState KeyboardState = Keyboard.GetState();
            if (previousKeyboardState.IsKeyDown(Keys.Space) && KeyboardState.IsKeyUp(Keys.Space))
            {
                currentGameState = GameState.Playing;
                // A new round calls Initialize and LoadContent again. That rebuilds the walls,
                // creates fresh riders and reseeds the previous keyboard state.
                this.Initialize();
                this.LoadContent();
            }
            // This overwrites the state LoadContent just stored, so the next frame compares
            // against what was read here.
            previousKeyboardState = KeyboardState; 
        }

        private void UpdateGamePlaying(GameTime gameTime)
        {
            KeyboardState KeyboardState = Keyboard.GetState();
            this.IsMouseVisible = false;//скрываю мышь, если перехожу в режим игры.

            // This branch does not return, so the riders still move on the frame P is released.
            // The pause starts on the next Update.
            if (previousKeyboardState.IsKeyDown(Keys.P) && KeyboardState.IsKeyUp(Keys.P))//если пауза
            {
                currentGameState = GameState.Paused;
            }

            foreach (Player player in players)
            {
                // Dead riders are not updated, but DrawGamePlaying still draws them.
                if(player.Alive)
                grid=player.Update(gameTime, KeyboardState, previousKeyboardState, grid);//обновляю сетку недвижимости

                //если и третий не живой то конец игры
                if (players[0].Alive == false && players[1].Alive == false && players[2].Alive==false)
                {
                    currentGameState = GameState.GameOver;
                }
            }

            // This must run last, so that the next frame's release checks compare against this
            // frame's keys.
            previousKeyboardState = KeyboardState;//обновляю предыдщее состояние клавиатуры.

        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);

            // A single Begin/End pair serves every state, so the Draw helpers must not call Begin
            // themselves.
            spriteBatch.Begin();
           
            switch (currentGameState)
            {
                case GameState.TitleScreen:DrawTitle();//рисую название
                    break;
                case GameState.Playing:DrawGamePlaying(); 
                    break;
                case GameState.GameOver:DrawGameOver();//рисую конец игры
                    break;
                case GameState.Paused:DrawPaused();//рисую паузу
                    break;
                default:
                    break;
            }

            spriteBatch.End();

            base.Draw(gameTime);
        }


        private void DrawTitle()
        {
            Texture2D Title = Content.Load<Texture2D>("Tron-Title");//загружаю картинку названия, и рисую ее в центре
            // Integer division centres the image: a 1280-wide viewport and a 400-wide title give x
            // = 640 - 200 = 440.
            spriteBatch.Draw(Title,new Vector2( GraphicsDevice.Viewport.Width/2-Title.Width/2, GraphicsDevice.Viewport.Height/2-Title.Height/2),Color.White);//рисую название
        }

        private void DrawGamePlaying()
        {
            grid.Draw(spriteBatch);//рисую сетку недвижимости
            foreach (Player player in players)
            {
                player.Draw(spriteBatch);//рисую тепепер всех игроков
            }
        }

        private void DrawGameOver()
        {
            // SpriteBatch draws in call order, so the message is drawn over the frozen field.
            DrawGamePlaying();

            SpriteFont DemoFont = Content.Load<SpriteFont>("DemoFont");

            spriteBatch.DrawString(DemoFont, "Game Over! You tied.  Well played!", new Vector2(GraphicsDevice.Viewport.Width / 2 - 300, GraphicsDevice.Viewport.Height / 2), Color.White);
        }

        private void DrawPaused()
        {
            DrawGamePlaying();//рисую все, что было в игре

            SpriteFont DemoFont = Content.Load<SpriteFont>("DemoFont");

            spriteBatch.DrawString(DemoFont, "** Оркестр играл до упора, Но захлебнулся от позора. Пал Эверест, а как он рос! Но с высоты ваш взор замёрз. И затащить не смог никто. И карта белых мест пуста. Вот мавр покинул пьедестал... **", new Vector2(GraphicsDevice.Viewport.Width / 2 - 500, GraphicsDevice.Viewport.Height / 2), Color.White);
        }

    }
}
