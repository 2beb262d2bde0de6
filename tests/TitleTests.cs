/*
 * Tests the title menu of Game1 from outside. Each test seeds user.xml or leaves it alone, then
 * calls GameRun.Run with a per-frame callback. The callback feeds mouse or key input through
 * GameRun and returns false to end the run. Callbacks read Game1's static menu and initFlag to
 * wait until a screen is reached and set up before acting. The constructor calls
 * GameRun.NewProcess before every test, since xUnit builds a new TitleTests for each one. The last
 * test invokes the program's entry point itself and checks its console output and send.html.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using XNAseries2;
using Xunit;

namespace XNAseries2.Tests
{
    public class TitleTests
    {
        public TitleTests() => GameRun.NewProcess();

        /// <summary>
        /// Writes the record with XmlSerializer to the path GameRun.SavedFile gives, creating the
        /// folder first so the writer does not fail on a missing directory.
        /// </summary>
        static void Save(InitialData id)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(GameRun.SavedFile("user.xml")));
            using (var w = new StreamWriter(GameRun.SavedFile("user.xml"))) new XmlSerializer(typeof(InitialData)).Serialize(w, id);
        }

        /// <summary>
        /// Marker values secondary[2] = 5 and option[4] = 2 are what the Continue test later finds
        /// on team[2] and team[4].
        /// </summary>
        static InitialData Saved(int stage, bool senddata = false)
        {
            var id = new InitialData { stage = stage, senddata = senddata, mouseSpeed = 50, screenMode = true };
            id.secondary[2] = 5;
            id.option[4] = 2;
            return id;
        }

        // Continue (Space, or a click on its box) resumes at the saved stage, floored at stage 1,
        // and the customise screen gives the frames the saved weapons and options.
        [Theory]
        [InlineData(3, 3, false)]
        [InlineData(0, 1, true)]
        public void ContinueResumesTheSavedStageWithItsWeapons(int saved, int stage, bool click)
        {
            Save(Saved(saved));
            // The key or click is repeated on every title frame, so the test does not depend on
            // which frame the title first takes input.
            Game1 g = GameRun.Run((game, f) =>
            {
                if (Game1.menu == Menu.Menu)
                {
                    if (click) GameRun.Mouse(900, 350, true);
                    else GameRun.Keys(Keys.Space);
                }
                // Ends only once the customise screen is up and initFlag is cleared, so team
                // already holds the loaded weapons when the asserts run.
                return Game1.menu != Menu.Make || Game1.initFlag;
            });
            Assert.Equal(Menu.Make, Game1.menu);
            // The floor at work: saved stage 0 comes back as stage 1, while saved 3 stays 3.
            Assert.Equal(stage, g.stage);
            Assert.Equal(5, g.team[2].secondary);
            Assert.Equal(2, g.team[4].option);
        }

        // The option screen's mouse boxes: speed held down and up stops at 100 and 0, each toggle
        // flips, back returns to the title; nothing is written until save and exit.
        [Fact]
        public void OptionBoxesChangeTheSettingsInMemoryAndBackReturnsToTheTitle()
        {
            // Each entry is one frame's mouse state; the first opens the option screen and the
            // release after it ends that press.
            var clicks = new List<(int x, int y, bool down)> { (900, 550, true), (0, 0, false) };
            // n frames held down followed by one released frame, so every hold counts as a single
            // press.
            void Hold(int x, int y, int n) { for (int i = 0; i < n; i++) clicks.Add((x, y, true)); clicks.Add((x, y, false)); }
            Hold(750, 350, 60);
            // Index of the frame just after the upward hold; the speed is sampled there and again
            // at bottom.
            int top = clicks.Count;
            Hold(250, 350, 120);
            int bottom = clicks.Count;
            // Six single clicks; the run ends on the title afterwards, so the last one must be
            // back.
            foreach (var (x, y) in new[] { (350, 450), (550, 450), (250, 550), (450, 550), (650, 550), (850, 550) }) Hold(x, y, 1);
            var speeds = new List<float>();
            int t = 0;
            Game1 g = GameRun.Run((game, f) =>
            {
                // t > 0 skips the title frames before the option screen is opened, so only a
                // return to the title ends the run.
                if (Game1.menu == Menu.Menu && t > 0) return false;
                // Start-screen frames neither feed input nor advance t, so clicks[t] lines up with
                // frames from the title onward.
                if (Game1.menu == Menu.Start) return true;
                if (t == top || t == bottom) speeds.Add(game.id.mouseSpeed);
                if (t < clicks.Count) GameRun.Mouse(clicks[t].x, clicks[t].y, clicks[t].down);
                t++;
                return true;
            });
            Assert.Equal(new float[] { 100, 0 }, speeds);
            Assert.Equal(Menu.Menu, Game1.menu);
            Assert.False(g.id.automaticCompensation);
            Assert.False(g.id.automaticShield);
            Assert.False(g.id.sound);
            Assert.False(g.id.screenMode);
            Assert.True(g.id.reverse);
            // The clicks never reach save and exit, so the changes stay in memory only.
            Assert.False(File.Exists(GameRun.SavedFile("user.xml")));
        }

        // Save and exit writes every setting to user.xml and ends the run by itself;
        // the next start reads them all back.
        [Fact]
        public void SaveAndExitWritesUserXmlThatTheNextStartReadsBack()
        {
            int frames = 0;
            GameRun.Run((g, f) =>
            {
                // Only the first title frame edits the settings and clicks save and exit; later
                // frames just count.
                if (Game1.menu == Menu.Menu && frames++ == 0)
                {
                    InitialData id = g.id;
                    // The edits reach the game only if InitialData is a class, because id then
                    // refers to g.id itself.
                    id.ore = 120; id.stage = 4; id.vs = id.senddata = id.reverse = true;
                    id.setlist[19] = id.useFrame[8] = true;
                    id.secondary[8] = 3; id.option[8] = 6; id.mouseSpeed = 33;
                    id.version = 1; id.voiceOff = true;
                    id.automaticCompensation = id.automaticShield = id.sound = id.screenMode = false;
                    GameRun.Mouse(800, 650, true);
                }
                // 100 frames is a guard; the InRange assert shows the run ended by itself before
                // that.
                return frames < 100;
            });
            Assert.InRange(frames, 1, 99);
            string xml = File.ReadAllText(GameRun.SavedFile("user.xml"));

            // The xml is captured before NewProcess and written back after it, so the second start
            // reads exactly the file the first run wrote.
            GameRun.NewProcess();
            Directory.CreateDirectory(Path.GetDirectoryName(GameRun.SavedFile("user.xml")));
            File.WriteAllText(GameRun.SavedFile("user.xml"), xml);
            // Runs until the first title frame, by which time the settings have been loaded.
            InitialData r = GameRun.Run((g, f) => Game1.menu != Menu.Menu).id;
            Assert.Equal((120, 4, 33f, 3, 6), (r.ore, r.stage, r.mouseSpeed, r.secondary[8], r.option[8]));
            Assert.True(r.vs && r.senddata && r.reverse && r.setlist[19] && r.useFrame[8] && r.voiceOff);
            Assert.False(r.automaticCompensation || r.automaticShield || r.sound || r.screenMode);
        }

        // Esc from the customise screen (after Continue, or in web mode) or the option screen goes
        // back to the title; outside web mode id.stage takes the stage; senddata is set only once.
        [Theory]
        [InlineData(900, 350, Menu.Make, 0, false, 1, true)]
        [InlineData(800, 450, Menu.Make, 5, true, 5, false)]
        [InlineData(900, 550, Menu.Option, 0, false, 0, true)]
        public void EscapeGoesBackToTheTitle(int x, int y, Menu screen, int saved, bool sent, int idStage, bool senddata)
        {
            Save(Saved(saved, sent));
            bool back = false;
            Game1 g = GameRun.Run((game, f) =>
            {
                // The box is held down on title frames until Escape is sent, then released, so no
                // second entry happens.
                if (Game1.menu == Menu.Menu) GameRun.Mouse(x, y, !back);
                else if (Game1.menu == screen && !Game1.initFlag) { back = true; GameRun.Keys(Keys.Escape); }
                return !back || Game1.menu != Menu.Menu;
            });
            // The second row keeps the saved 5 instead of taking the stage; the first row gets 1
            // because Continue floors the saved 0.
            Assert.Equal(idStage, g.id.stage);
            // Game1.senddata is true only where the saved senddata was false: the second row saved
            // true and sees false, yet id.senddata is true in every row.
            Assert.Equal(senddata, Game1.senddata);
            Assert.True(g.id.senddata);
        }

        // The command line: Program.Main echoes each argument and, after the window closes,
        // writes send.html (html1.txt, the adapter's description and shader profiles, html2.txt).
        [Fact]
        public void MainEchoesItsArgumentsAndWritesSendHtmlAfterTheWindowCloses()
        {
            // Removing the old file first means the later read proves this run wrote send.html.
            File.Delete("send.html");
            // The save-and-exit box is held before Main starts, so the window closes by itself.
            GameRun.Mouse(800, 650, true);
            // Console.Out is swapped to capture the echo and restored in finally, even if Main
            // throws.
            TextWriter stdout = Console.Out;
            var echo = new StringWriter();
            Console.SetOut(echo);
            // The string array is wrapped in an object array because Invoke spreads that array
            // over Main's single parameter.
            try { typeof(Game1).Assembly.EntryPoint.Invoke(null, new object[] { new[] { "one", "two" } }); }
            finally { Console.SetOut(stdout); }

            // StartsWith leaves room for any output written after the echoed arguments.
            Assert.StartsWith("one" + Environment.NewLine + "two" + Environment.NewLine, echo.ToString());
            string html = File.ReadAllText("send.html");
            Assert.StartsWith(File.ReadAllText("html1.txt"), html);
            Assert.EndsWith(File.ReadAllText("html2.txt"), html);
            Assert.Contains("Description : " + GraphicsAdapter.DefaultAdapter.Description, html);
            Assert.Contains("MaxVertexShaderProfile : VS_3_0", html);
            Assert.Contains("MaxPixelShaderProfile : PS_3_0", html);
            // The file exists because the held click ran save and exit.
            Assert.True(File.Exists(GameRun.SavedFile("user.xml")));
        }
    }
}
