using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace WindowsGame1
{
    /// <summary>
    /// The game's jobs, one region each. Game1 is driven by RunOneFrame, one Update and one Draw a call,
    /// with keys held in the list that MonoGame's SDL platform fills from key events.
    /// Only Program's own using disposes a game: after a disposed game, MonoGame's SDL shutdown makes a
    /// later game's Run crash in Mesa's GLX. The others are kept, so that none is finalized either.
    /// </summary>
    public class GameTests
    {
        #region 輔助
        static readonly List<Game1> games = new List<Game1>();

        static Game1 Start()
        {
            Game1 game = new Game1 { IsFixedTimeStep = false };
            games.Add(game);
            game.RunOneFrame();
            return game;
        }

        static List<Keys> Held()
        {
            return (List<Keys>)typeof(Keyboard).GetField("_keys", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        static void Hold(params Keys[] keys)
        {
            Held().Clear();
            Held().AddRange(keys);
        }

        static FieldInfo Field(string name)
        {
            return typeof(Game1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
        }

        static T Get<T>(Game1 game, string name)
        {
            return (T)Field(name).GetValue(game);
        }

        // Rows from 220 down only: until the window has taken its 700 px, the back buffer may still be
        // MonoGame's default 480 px high, and hold only the lower rows of the frame.
        static Color Pixel(Game1 game, int x, int y)
        {
            Color[] pixel = new Color[1];
            game.GraphicsDevice.GetBackBufferData(new Rectangle(x, y, 1, 1), pixel, 0, 1);
            return pixel[0];
        }
        #endregion

        #region 1. Start
        [Fact]
        public void Start_OpensTheWindowAndDrawsBackgroundPrinceAndFirstObstacle()
        {
            Game1 game = Start();
            Assert.Equal("出發吧！！！按↑開始遊戲，用↑↓←→控制", game.Window.Title);
            Assert.Equal(new Point(449, 700), game.Window.ClientBounds.Size);
            Assert.True(game.IsMouseVisible && game.Window.AllowUserResizing);

            Field("y").SetValue(game, 480);
            game.RunOneFrame();
            Assert.Equal(Color.White, Pixel(game, 224, 540));   // 角色 near the bottom centre
            Assert.Equal(Color.White, Pixel(game, 55, 300));    // the first obstacle, untinted
            Assert.NotEqual(Color.CornflowerBlue, Pixel(game, 448, 699));
        }
        #endregion

        #region 2. Control the prince
        [Fact]
        public void Control_ArrowsMoveThePrinceAndTheFirstOneStartsTheScroll()
        {
            Game1 game = Start();
            game.RunOneFrame();
            Assert.Equal(0, Get<int>(game, "Offset_Y"));

            (Keys key, int dx, int dy, int scroll)[] steps = { (Keys.Up, 0, -10, 15), (Keys.Down, 0, 5, 10), (Keys.Right, 5, 0, 15), (Keys.Left, -5, 0, 15), (Keys.None, 0, 0, 15) };
            foreach (var step in steps)
            {
                int X = Get<int>(game, "X"), Y = Get<int>(game, "Y"), Offset_Y = Get<int>(game, "Offset_Y");
                if (step.key == Keys.None)
                    Hold();
                else
                    Hold(step.key);
                game.RunOneFrame();
                Assert.Equal((X + step.dx, Y + step.dy, Offset_Y + step.scroll), (Get<int>(game, "X"), Get<int>(game, "Y"), Get<int>(game, "Offset_Y")));
            }
        }

        [Fact]
        public void Control_HandlesOneArrowPerUpdateInTheOrderUpDownRightLeft()
        {
            Game1 game = Start();
            Keys[] order = { Keys.Up, Keys.Down, Keys.Right, Keys.Left };
            int[] Dir = { 1, 0, 2, 3 };
            for (int i = 0; i < order.Length; i++)
            {
                Hold(order[i..]);
                game.RunOneFrame();
                Assert.Equal(Dir[i], Get<int>(game, "Dir"));
            }
        }
        #endregion

        #region 3. Obstacles
        [Fact]
        public void Obstacles_FallAndTheNextComesRedAfterFiveSeconds()
        {
            Game1 game = Start();
            Field("y").SetValue(game, 800);
            Field("StepDuration").SetValue(game, 4500.0);   // a frame adds at most 500 ms
            game.RunOneFrame();
            Assert.Equal(801, Get<int>(game, "y"));
            Assert.NotEqual(Color.Red, Pixel(game, 350, 400));

            Field("StepDuration").SetValue(game, 5000.0);
            game.RunOneFrame();
            Assert.Equal(Color.Red, Pixel(game, 350, 400));
        }
        #endregion

        #region 4. Collision
        [Fact]
        public void Collision_DrawsBoomResetsScrollAndStopsObstaclesUntilNoneOverlaps()
        {
            Game1 game = Start();
            Field("X").SetValue(game, 100);
            Field("y").SetValue(game, 600);
            Hold(Keys.Up);
            game.RunOneFrame();
            Color[] boom = new Color[1];
            Get<Texture2D>(game, "boom").GetData(0, new Rectangle(0, 0, 1, 1), boom, 0, 1);
            Assert.Equal(boom[0], Pixel(game, 54, 244));
            Assert.NotEqual(boom[0], Pixel(game, 53, 243));
            Assert.Equal((0, 600), (Get<int>(game, "Offset_Y"), Get<int>(game, "y")));

            Field("X").SetValue(game, 224);
            game.RunOneFrame();
            Assert.Equal((15, 601), (Get<int>(game, "Offset_Y"), Get<int>(game, "y")));
        }
        #endregion

        #region 5. Quit
        [Fact]
        public void Quit_EscapeEndsProgramMainAndItsUsingDisposesTheGame()
        {
            bool disposed = false;
            List<Keys> before = Held();
            new Thread(() =>
            {
                // Main's game has made its platform, and with it a new key list, then runs ten frames
                while (Held() == before)
                    Thread.Sleep(10);
                Game1 game = (Game1)typeof(Game).GetProperty("Instance", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                while (Get<int>(game, "y") < 10)
                    Thread.Sleep(10);
                game.Disposed += (sender, e) => disposed = true;
                Hold(Keys.Escape);
            }) { IsBackground = true }.Start();
            typeof(Game1).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
            Assert.True(disposed);
        }

        [Fact]
        public void Quit_EscapeWinsOverAnArrow()
        {
            Game1 game = Start();
            Hold(Keys.Escape, Keys.Up);
            game.RunOneFrame();
            Assert.Equal((350, true), (Get<int>(game, "Y"), Get<bool>(game, "pcStop")));
        }
        #endregion
    }
}
