#region 探究1：說明函式庫(xna的參考設定)


namespace WindowsGame1
{
#endregion

    #region 探究2 : 這是應用程式的主要進入點(沒能力所以略)
    /// <summary>
    /// The main class.
    /// 主要類別(根據c#概念先天就有主要類別，此類別用途是執行執行檔)
    /// </summary>
    static class Program
    {
        #region main入口點
        /// <summary>
        /// The main entry point for the application.
        /// 應用程式的進入點(有main的檔案都是執行檔，C#要執行程式一定要有主程式，所以有XNA自動宣告主程式Main())
        /// </summary>
        static void Main(string[] args)
        {
            // The using block disposes the game and its graphics resources once Run returns when
            // the window closes.
            using (Game1 game = new Game1())
            {
                //呼叫遊戲主迴圈(包括畫面與更新都呼叫)，觸動以下程式碼==>game.RUN()
                game.Run();
            }
        }
        #endregion
    }
}
#endregion
