using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using XNAseries2;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace XNAseries2.Tests
{
    // Runs Game1 as Program.Main does (flags from the command line, then Run), with a script that
    // plays one frame at a time: it sets the input the game reads, and returns false to end.
    public static class GameRun
    {
        public static string Home;

        class Script : GameComponent
        {
            readonly Func<Game1, int, bool> step;
            int frame;
            public Script(Game1 g, Func<Game1, int, bool> step) : base(g) { this.step = step; UpdateOrder = -1; }
            public override void Update(GameTime gameTime)
            {
                Game1 g = (Game1)Game;
                g.IsActive = true;
                if (frame > 20000 || !step(g, frame++)) g.Exit();
            }
        }

        // A fresh saved-games folder for each test, and the static state a new process starts with.
        public static void NewProcess()
        {
            Home = Path.Combine(Path.GetTempPath(), "xnaseries2-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Home);
            Environment.SetEnvironmentVariable("HOME", Home);
            ResetStatics();
        }

        static void ResetStatics()
        {
            Game1.menu = Menu.Start;
            Game1.initFlag = true;
            Game1.webFlag = Game1.mapFlag = Game1.senddata = false;
            Game1.vsFlag = true;
            ClassMenu.AButtonFlag = ClassMenu.leftButtonFlag = false;
            InitialData.stotageFlag = false;
            Keyboard.State = new KeyboardState();
            Microsoft.Xna.Framework.Input.Mouse.State = new MouseState();
        }

        public static Game1 Run(Func<Game1, int, bool> step, params string[] args)
        {
            using (Game1 game = new Game1())
            {
                foreach (var item in args)
                {
                    if (item == "MAP") Game1.mapFlag = true;
                    if (item == "WEB") Game1.webFlag = true;
                }
                game.IsFixedTimeStep = false;
                game.Components.Add(new Script(game, step));
                game.Run();
                return game;
            }
        }

        public static void Keys(params Keys[] keys) => Keyboard.State = new KeyboardState(keys);

        public static void Mouse(int x, int y, bool left = false, bool right = false) =>
            Microsoft.Xna.Framework.Input.Mouse.State = new MouseState(x, y, 0,
                left ? ButtonState.Pressed : ButtonState.Released, ButtonState.Released,
                right ? ButtonState.Pressed : ButtonState.Released, ButtonState.Released, ButtonState.Released);

        // The game names its own container: a first boot opens (creates) it.
        public static string SavedFile(string name)
        {
            string saved = Path.Combine(Home, "SavedGames");
            if (!Directory.Exists(saved))
            {
                Run((g, frame) => Game1.menu != Menu.Menu);
                ResetStatics();
            }
            return Path.Combine(Directory.GetDirectories(saved, "AllPlayers", SearchOption.AllDirectories)[0], name);
        }
    }
}
