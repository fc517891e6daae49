/*
 * Runs a single-window XNA game in which a sprite is steered with the arrow keys over a tiled
 * background that scrolls, while tinted copies of the same sprite descend from above as obstacles.
 * The constructor fixes the window size and starting positions, and LoadContent loads three
 * textures. Update reads the keyboard to move the character and advance the background offset.
 * Draw both renders and advances game state: it adds elapsed time to StepDuration to reveal one
 * more obstacle every five seconds and moves every obstacle down one pixel per call. On any
 * overlap with the character, Draw shows the explosion image, resets the scroll offset and undoes
 * that call's descent.
 */
#region 引用命名空間

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

#endregion

namespace WindowsGame1
{
    /// <summary>
    /// 這是主要型別以允許遊戲景象。
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        #region 定義 參數變數
        GraphicsDeviceManager graphics;
        /// <summary>
        /// Only usable after LoadContent has created it; Draw wraps all of its drawing in a single
        /// Begin/End pair on it.
        /// </summary>
        SpriteBatch spriteBatch;

        //背景圖案 精靈圖案 boom圖
        Texture2D myBGTexture;
        /// <summary>
        /// Used for the character and for every obstacle; obstacle rectangles take their size from
        /// this texture, not from boom.
        /// </summary>
        Texture2D mySpriteTexture;
        /// <summary>
        /// Drawn only while a collision holds, at a fixed spot near the window centre.
        /// </summary>
        Texture2D boom;

        /// <summary>
        /// Screen coordinates of the character's centre, before Draw adds 200 to the vertical
        /// value.
        /// </summary>
        int X, Y;  // 角色位置
        /// <summary>
        /// Shared origin for all ten obstacles; Draw offsets each one from it and increments y once
        /// per call so they descend.
        /// </summary>
        int x, y;  // 障礙物位置


        KeyboardState oldState;
        //角色 方向，往上 Dir=1，往下 Dir=0，往右 Dir=2，往左 Dir=3
        int Offset_X = 0, Offset_Y = 0, Dir = 0;
        /// <summary>
        /// Starts true so the background does not scroll before the first arrow key; nothing in
        /// this class sets it back to true, so after that the background scrolls on every frame.
        /// </summary>
        bool pcStop = true;  // 用來判斷人物靜止
        /// <summary>
        /// Milliseconds accumulated in Draw and never reset; the obstacle reveal thresholds compare
        /// against it.
        /// </summary>
        double StepDuration = 0.0f;  //累計的遊戲時間（毫秒）
        #endregion





        #region 建構成式 遊戲起始執行
        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";

            this.IsMouseVisible = true;
            // Resizing changes the viewport that Draw tiles the background across, but the
            // explosion position is still computed from the preferred size set below.
            this.Window.AllowUserResizing = true;

            //遊戲執行視窗長寬
            graphics.PreferredBackBufferWidth = 449;
            graphics.PreferredBackBufferHeight = 700;

            // Integer halves of the preferred size, 449 / 2 = 224 and 700 / 2 = 350, so the start
            // point does not follow a later window resize.
            X = graphics.PreferredBackBufferWidth / 2;
            Y = graphics.PreferredBackBufferHeight / 2;

            // Each obstacle is drawn at y minus a positive amount, so with y at 0 every one of
            // them starts above the visible area.
            x = 0;
            y = 0;

            //  視窗標題
            this.Window.Title = "出發吧！！！按↑開始遊戲，用↑↓←→控制";
        }
        #endregion



        #region Initialize

        /// <summary>
        /// 這是遊戲起始的地方，能透過使用 GraphicsDevice 服務查詢必要的服務(精靈、主機存取)
        /// </summary>
        protected override void Initialize()
        {
            // In XNA the base Initialize calls LoadContent, so the textures are loaded once this
            // returns.
            base.Initialize();
        }
        #endregion



        #region LoadContent
        /// <summary>
        ///    目標: 正確圖片在遊戲開始時歷程讀取，方便遊戲順暢執行
        ///    方法: 程式碼執行當游戏讀取時，以.XNB結尾的外部格式被打开，建立object以圖片形式存入bufer中，Content.load必須放在LoadContent中，否則會造成加載錯誤
        /// </summary>
        protected override void LoadContent()
        {
            // 在每次的圖像繪製時需要對SpriteBatch進行初始化
            spriteBatch = new SpriteBatch(GraphicsDevice);
            //背景seamless 角色prince 障礙物boom 圖開啟
            myBGTexture = Content.Load<Texture2D>("seamless");
            // Asset names must match processed content under the Content root directory set in the
            // constructor.
            mySpriteTexture = Content.Load<Texture2D>("prince");
            boom = Content.Load<Texture2D>("boom");
        }
        #endregion



        #region UnloadContent
        /// <summary>
        /// 卸載遊戲內容
        /// </summary>
        protected override void UnloadContent()
        {
        }
        #endregion



        #region Update

        /// <summary>
        /// 目標:此方法控制遊戲訊息，檢查螢幕鍵盤動作，遊戲決定
        /// 方法:Esc=27 =38上=40下=39右=37左，其基本原理是利用用者選擇當下鍵盤來進行遊戲內容判讀顯示
        /// </summary>
        /// <param name="gameTime">遊戲時間資訊</param>
        protected override void Update(GameTime gameTime)
        {
            #region 鍵盤控制
            //  手把 Back 鍵離開遊戲
            if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed)
                this.Exit();

            //  讀取用戶的手部鍵盤動作
            //  遊戲以用戶選擇物品的動作來進行遊戲順暢表現，此部分判斷有無按下鍵盤
            KeyboardState keyboardstate = Keyboard.GetState();

            // Escape is tested first and the arrows form an else-if chain, so only one direction
            // applies per frame; with several arrows held, Up wins over Down, Down over Right, and
            // Right over Left.
            if (keyboardstate.IsKeyDown(Keys.Escape))
                this.Exit();
            else if (keyboardstate.IsKeyDown(Keys.Up))
            {
                Dir = 1;
                pcStop = false;
                // Up moves 10 pixels per Update while the other directions move 5.
                Y -= 10;
            }
            else if (keyboardstate.IsKeyDown(Keys.Down))
            {
                Dir = 0;
                pcStop = false;
                Y += 5;
            }
            else if (keyboardstate.IsKeyDown(Keys.Right))
            {
                Dir = 2;
                pcStop = false;
                X += 5;
            }
            else if (keyboardstate.IsKeyDown(Keys.Left))
            {
                Dir = 3;
                pcStop = false;
                X -= 5;
            }
            #endregion

            #region 角色移動
            oldState = keyboardstate;

            // Offset_Y grows by 15 for up, right and left and by 10 for down, so the background
            // scrolls the same way whatever the direction; Offset_X is never changed and stays 0.
            // Example: four frames moving left give Offset_Y = 60.
            if (!pcStop)
            {
                // 角色移動
                //  Dir=1  往上移動
                if (Dir == 1)
                    Offset_Y += 15;
                //  Dir=0  往下移動
                else if (Dir == 0)
                    Offset_Y += 10;

                //  Dir=2  往右移動
                else if (Dir == 2)
                    Offset_Y += 15;

                //Dir=3 往左移動
                else if (Dir == 3)
                    Offset_Y += 15;
            }
            #endregion


            base.Update(gameTime);
        }

        #endregion



        #region Draw

        /// <summary>
        /// 電腦目標:方法讓電腦自動根據 1.電腦是否拿到依據位置 2.若已經拿到位置，則 繪畫什麼、在哪裡、以什麼顏色畫
        /// 電腦方法: 1.設尋找角色初始位置，2.定時器累加走完週期，3.最後繪出場景設定過的障礙物及角色
        /// </summary>
        protected override void Draw(GameTime gameTime)
        {
            // 清除所有被繪製的圖形
            GraphicsDevice.Clear(Color.CornflowerBlue);

            // 背景大小，遊戲視窗長寬
            int GraphicsDevice_Width = graphics.GraphicsDevice.Viewport.Width;
            // The viewport follows the actual window size, so it decides how many background tiles
            // are needed.
            int GraphicsDevice_Height = graphics.GraphicsDevice.Viewport.Height;

            // 繪製
            spriteBatch.Begin();

            // Added before any obstacle is drawn, so a threshold counts as passed on the first
            // call where the running total exceeds it.
            StepDuration += gameTime.ElapsedGameTime.TotalMilliseconds;



            // 以背景圖拼滿整個視窗，並依位移量捲動背景
            for (int i = -1; i <= GraphicsDevice_Width / myBGTexture.Width + 1; i++)
            {
                // Both loops run from -1 to one past the count of whole tiles, leaving a spare
                // tile on each side so the offset shift never exposes an uncovered strip. Example:
                // width 449 and a 200-pixel tile give i from -1 to 3, five columns.
                for (int j = -1; j <= GraphicsDevice_Height / myBGTexture.Height + 1; j++)
                {
                    //產生一個向量Vector2以含有浮點數的x,y信息float
                    Vector2 BGframepos = new Vector2(i * myBGTexture.Width + Offset_X % myBGTexture.Width, j * myBGTexture.Height + Offset_Y % myBGTexture.Height);
                    // The modulo keeps the shift within one tile: with a 256-pixel-tall tile and
                    // Offset_Y of 300, each row moves down 44 pixels and row -1 starts at -212, so
                    // the top edge stays covered.
                    spriteBatch.Draw(myBGTexture, BGframepos, Color.White);
                }
            }

            //  角色
            Rectangle framepos = new Rectangle(X - mySpriteTexture.Width / 2, Y - mySpriteTexture.Height / 2 + 200, mySpriteTexture.Width, mySpriteTexture.Height);
            // The rectangle centres the texture on X and on Y plus 200, so with the starting Y of
            // 350 the character's centre is drawn at 550 in the 700-pixel window.
            spriteBatch.Draw(mySpriteTexture, framepos, Color.White);

            //障礙物(依時間後顏色依次改變) Rectangle代表一個矩形儲存int定義內容
            Rectangle framepos2 = new Rectangle(x, y - 255, mySpriteTexture.Width, mySpriteTexture.Height);
            // Obstacles sit 255 to 3000 pixels above y; since y grows by one per Draw call, the
            // first one's top reaches the window's top edge after 255 calls and the last after
            // 3000.
            Rectangle framepos3 = new Rectangle(x + 300, y - 510, mySpriteTexture.Width, mySpriteTexture.Height);
            Rectangle framepos4 = new Rectangle(x, y - 870, mySpriteTexture.Width, mySpriteTexture.Height);
            Rectangle framepos5 = new Rectangle(x + 300, y - 1230, mySpriteTexture.Width, mySpriteTexture.Height);
            Rectangle framepos6 = new Rectangle(x + 400, y - 1590, mySpriteTexture.Width, mySpriteTexture.Height);
            Rectangle framepos7 = new Rectangle(x, y - 1870, mySpriteTexture.Width, mySpriteTexture.Height);
            Rectangle framepos8 = new Rectangle(x + 80, y - 2130, mySpriteTexture.Width, mySpriteTexture.Height);
            Rectangle framepos9 = new Rectangle(x + 100, y - 2390, mySpriteTexture.Width, mySpriteTexture.Height);
            Rectangle framepos10 = new Rectangle(x + 150, y- 2700, mySpriteTexture.Width, mySpriteTexture.Height);
            Rectangle framepos11 = new Rectangle(x + 100, y - 3000, mySpriteTexture.Width, mySpriteTexture.Height);

            // The first obstacle is always drawn; each later one appears only once StepDuration
            // passes its threshold, spaced 5000 ms apart, and each gets its own tint.
            spriteBatch.Draw(mySpriteTexture, framepos2, Color.White); 
            //條件: 目前狀態遊戲執行時間大於 5秒的話 就是條件成立，
            if (StepDuration > 5000) { spriteBatch.Draw(mySpriteTexture, framepos3, Color.Red); }
            if (StepDuration > 10000) { spriteBatch.Draw(mySpriteTexture, framepos4, Color.Blue); }
            if (StepDuration > 15000) { spriteBatch.Draw(mySpriteTexture, framepos5, Color.Yellow); }
            if (StepDuration > 20000) { spriteBatch.Draw(mySpriteTexture, framepos6, Color.Green); }
            if (StepDuration > 25000) { spriteBatch.Draw(mySpriteTexture, framepos7, Color.Pink); }
            if (StepDuration > 30000) { spriteBatch.Draw(mySpriteTexture, framepos8, Color.Purple); }
            if (StepDuration > 35000) { spriteBatch.Draw(mySpriteTexture, framepos9, Color.Black); }
            if (StepDuration > 40000) { spriteBatch.Draw(mySpriteTexture, framepos10, Color.Orange); }
            if (StepDuration > 45000) { spriteBatch.Draw(mySpriteTexture, framepos11, Color.Gray); }
              
            //遊戲速度
            y += 1;

            // 繪製炸彈效果對於每個障礙
            Rectangle boompos = new Rectangle(graphics.PreferredBackBufferWidth / 2 - 170, graphics.PreferredBackBufferHeight / 2 - 106, boom.Width, boom.Height);

            // The test compares top-left corners and holds when the horizontal distance is under
            // 110 and the vertical distance under 220, fixed margins that do not depend on texture
            // size. Every obstacle is tested, including ones not yet drawn because their time
            // threshold has not passed. Example: character corner (200, 500) and obstacle corner
            // (250, 320) give distances 50 and 180, a hit.
            if (framepos2.X + 55 > framepos.X - 55 && framepos2.Y + 110 > framepos.Y - 110 && framepos2.X - 55 < framepos.X + 55 && framepos2.Y - 110 < framepos.Y + 110) 
            { 
                // boompos is (224 - 170, 350 - 106) = (54, 244), taken from the preferred size, so
                // the explosion stays in place whichever obstacle hits. Offset_Y is then reset to
                // zero, snapping the background back to its unscrolled position.
                spriteBatch.Draw(boom, boompos, Color.White); 
                //視覺虛擬效果
                Offset_Y = 0; 
                x = x; 
                // Cancels this call's y += 1, holding the obstacles still while the overlap lasts;
                // the check runs once per obstacle, so two simultaneous hits move them back up one
                // pixel.
                y -= 1; 
                X = X; 
                Y = Y; 
            }
            if (framepos3.X + 55 > framepos.X - 55 && framepos3.Y + 110 > framepos.Y - 110 && framepos3.X - 55 < framepos.X + 55 && framepos3.Y - 110 < framepos.Y + 110) { 
                spriteBatch.Draw(boom, boompos, Color.White); 
                Offset_Y = 0; 
                x = x; 
                y -= 1; 
                X = X; 
                Y = Y;
            }
            if (framepos4.X + 55 > framepos.X - 55 && framepos4.Y + 110 > framepos.Y - 110 && framepos4.X - 55 < framepos.X + 55 && framepos4.Y - 110 < framepos.Y + 110) { 
                spriteBatch.Draw(boom, boompos, Color.White); 
                Offset_Y = 0; 
                x = x; 
                y -= 1; 
                X = X; 
                Y = Y;
            }
            if (framepos5.X + 55 > framepos.X - 55 && framepos5.Y + 110 > framepos.Y - 110 && framepos5.X - 55 < framepos.X + 55 && framepos5.Y - 110 < framepos.Y + 110) {
                spriteBatch.Draw(boom, boompos, Color.White); 
                Offset_Y = 0; 
                x = x; 
                y -= 1; 
                X = X; 
                Y = Y;
            }
            if (framepos6.X + 55 > framepos.X - 55 && framepos6.Y + 110 > framepos.Y - 110 && framepos6.X - 55 < framepos.X + 55 && framepos6.Y - 110 < framepos.Y + 110) { 
                spriteBatch.Draw(boom, boompos, Color.White); 
                Offset_Y = 0; 
                x = x; 
                y -= 1; 
                X = X; 
                Y = Y; 
            }
            if (framepos7.X + 55 > framepos.X - 55 && framepos7.Y + 110 > framepos.Y - 110 && framepos7.X - 55 < framepos.X + 55 && framepos7.Y - 110 < framepos.Y + 110) 
            { 
                spriteBatch.Draw(boom, boompos, Color.White); 
                Offset_Y = 0; 
                x = x; 
                y -= 1; 
                X = X; 
                Y = Y;
            }
            if (framepos8.X + 55 > framepos.X - 55 && framepos8.Y + 110 > framepos.Y - 110 && framepos8.X - 55 < framepos.X + 55 && framepos8.Y - 110 < framepos.Y + 110) 
            { 
                spriteBatch.Draw(boom, boompos, Color.White); 
                Offset_Y = 0; 
                x = x; 
                y -= 1; 
                X = X; 
                Y = Y;
            }
            if (framepos9.X + 55 > framepos.X - 55 && framepos9.Y + 110 > framepos.Y - 110 && framepos9.X - 55 < framepos.X + 55 && framepos9.Y - 110 < framepos.Y + 110) {
                spriteBatch.Draw(boom, boompos, Color.White); 
                Offset_Y = 0; 
                x = x; 
                y -= 1; 
                X = X; 
                Y = Y;
            }
            if (framepos10.X + 55 > framepos.X - 55 && framepos10.Y + 110 > framepos.Y - 110 && framepos10.X - 55 < framepos.X + 55 && framepos10.Y - 110 < framepos.Y + 110) 
            { 
                spriteBatch.Draw(boom, boompos, Color.White); 
                Offset_Y = 0; x = x; 
                y -= 1; X = X; 
                Y = Y;
            }
            if (framepos11.X + 55 > framepos.X - 55 && framepos11.Y + 110 > framepos.Y - 110 && framepos11.X - 55 < framepos.X + 55 && framepos11.Y - 110 < framepos.Y + 110) {
                spriteBatch.Draw(boom, boompos, Color.White);
                Offset_Y = 0; 
                x = x;
                y -= 1; 
                X = X; 
                Y = Y;
            }

            // End flushes the batch in call order, so the explosion, drawn last, appears above the
            // character and the obstacles.
            spriteBatch.End();

            base.Draw(gameTime);
        }
        #endregion
    }
}
