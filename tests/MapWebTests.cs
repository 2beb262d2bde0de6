using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using XNAseries2;
using Xunit;

namespace XNAseries2.Tests
{
    public class MapWebTests
    {
        public MapWebTests() => GameRun.NewProcess();

        Menu seen = Menu.Start;
        int since, shown;

        // Runs the game with a script that may ask, through In, how long the current screen has run;
        // keys the script sets are held for one frame.
        Game1 Run(System.Func<Game1, int, bool> step, params string[] args) => GameRun.Run((g, f) =>
        {
            if (Game1.menu != seen) { seen = Game1.menu; since = 0; } else since++;
            GameRun.Keys();
            return step(g, f);
        }, args);

        int In(Menu menu) => Game1.menu == menu ? since : -1;

        static void Press(int t, int at, params Keys[] keys) { if (t == at) GameRun.Keys(keys); }

        // Confirms the customise screen's frame (Enter, once 50 frames have passed) and clicks
        // away any window or hint that waits for a click.
        void Play(Game1 g)
        {
            Press(In(Menu.Make), 60, Keys.Enter);
            GameRun.Mouse(10, 10, (g.windowFlag || g.tecInfo > 0) && ++shown % 40 == 0);
        }

        // The my.dat round trip: Enter on a filled cell of my.dat removes it (" "); Esc and
        // the title's save-and-exit reach UnloadContent, which writes my.dat with all its lines; the
        // next MAP run reads the blank cell back; the toggle button places a part there and writes
        // its letter, and Enter held for four frames removes it once.
        [Fact]
        public void MapEditorRemovesACellThatMyDatReadsBack()
        {
            string orig = File.ReadAllText("my.dat");
            try
            {
                int last = 0;
                Run((g, f) =>
                {
                    int t = In(Menu.Map);
                    Press(t, 5, Keys.Enter);
                    Press(t, 7, Keys.Escape);
                    if (In(Menu.Menu) == 10) GameRun.Mouse(800, 650, true);
                    return (last = f) < 1000;
                }, "MAP");
                Assert.True(last < 1000);
                string[] lines = File.ReadAllLines("my.dat");
                Assert.Equal(orig.Split('\n').Length - 1, lines.Length);
                Assert.Single(lines.Skip(3), l => l.Contains(" "));

                GameRun.NewProcess();
                seen = Menu.Start;
                int parts = 0, placed = 0;
                string[] afterPlace = null;
                Game1 game = Run((g, f) =>
                {
                    int t = In(Menu.Map);
                    if (t == 5) parts = g.objList.Count;
                    if (t == 7) { placed = g.objList.Count; afterPlace = g.mapData.Cast<string>().ToArray(); }
                    GameRun.Mouse(700, 490, t == 5 || t == 6);
                    if (t >= 8 && t < 12) GameRun.Keys(Keys.Enter);
                    return t < 14;
                }, "MAP");
                Assert.Equal(parts + 1, placed);
                Assert.Equal(lines.Take(3).Concat(lines.Skip(3).Select(l => l.Replace(' ', '3'))), afterPlace);
                Assert.Equal(lines, game.mapData.Cast<string>());
                Assert.Equal(parts, game.objList.Count);
            }
            finally { File.WriteAllText("my.dat", orig); }
        }

        // WEB on the command line loads as a plain start does, then opens the customise screen
        // in one-player web mode on ene.dat; one confirm starts a round against a red CPU frame.
        [Fact]
        public void WebCommandLineReachesARoundAgainstTheCpu()
        {
            Game1 game = Run((g, f) => { Play(g); return Game1.menu != Menu.Main && f < 1000; }, "WEB");
            Assert.Equal(Menu.Main, Game1.menu);
            Assert.False(Game1.vsFlag);
            Assert.Equal("VS", game.stageTitle);
            Assert.Equal(Amy.Red, game.enetarget.amy);
            Assert.Same(game.enetarget, game.pd[1].core);
            Assert.Equal(new[] { game.pd[0].core, game.enetarget }, game.player.Cast<ClassCore>());
        }

        // Title entry 2; once the player's core has been down over 200 frames the CPU gets the
        // win, ene.dat reloads and the WINS window opens; closing it opens the next round's
        // customise screen, and Esc leaves for the title.
        [Fact]
        public void WebRoundEndsWithTheWinForTheOtherSide()
        {
            int wins = -1, players = -1, round = 0;
            Run((g, f) =>
            {
                Play(g);
                if (In(Menu.Menu) == 10) GameRun.Mouse(800, 450, true);
                if (In(Menu.Make) == 0) round++;
                if (In(Menu.Main) >= 0 && !g.windowFlag) g.pd[0].core.SetDamage(-100000, g.enetarget);
                if (In(Menu.Main) >= 0 && g.windowFlag && wins < 0) { wins = g.pd[1].winCount; players = g.player.Count; }
                if (round == 2) GameRun.Keys(Keys.Escape);
                return (Game1.menu != Menu.Menu || round < 2) && f < 3000;
            });
            Assert.Equal(1, wins);
            Assert.Equal(0, players);
            Assert.Equal(2, round);
            Assert.Equal(Menu.Menu, Game1.menu);
        }

        // A field file's block cells each stack their cubes from the ground up, and each wall
        // cell gets a wall of its own.
        [Fact]
        public void FieldFileStacksEveryCubeAndPlacesEveryWall()
        {
            string map = Path.GetTempFileName();
            File.WriteAllLines(map, new[] { "BLOCKS", "2", "2", "*C*C*C*C*C*C", "*L****L*" });
            ClassParts[] cubes = null, walls = null;
            Run((g, f) =>
            {
                if (In(Menu.Menu) != 0) return true;
                g.LoadMap(map);
                cubes = g.objList.Where(p => p.model == g.classMake.partsCube.model).ToArray();
                walls = g.objList.Where(p => p.model == g.classMake.partsWall1.model).ToArray();
                return false;
            });
            File.Delete(map);
            var stacks = cubes.GroupBy(c => c.position.X).ToList();
            Assert.Equal(6, stacks.Count);
            foreach (var stack in stacks)
                Assert.Equal(Enumerable.Range(0, stack.Count()).Select(j => j * 1.5f), stack.Select(c => c.position.Z).OrderBy(z => z));
            Assert.Equal(2, walls.Distinct().Count());
            Assert.NotEqual(walls[0].position, walls[1].position);
        }

        // A gate opened by downing every enemy leads to field 1 (the script sets the core on the
        // gate in place of walking there): the player's core is kept and the stage goes on, with
        // no game over once 200 frames pass.
        [Fact]
        public void OpenGateContinuesTheStageInTheNextField()
        {
            ClassCore me = null;
            int after = 0;
            Game1 game = Run((g, f) =>
            {
                Play(g);
                Press(In(Menu.Menu), 10, Keys.Enter);
                if (In(Menu.Main) >= 0 && g.stage == 1 && g.field == 0)
                {
                    me = g.space;
                    foreach (ClassCore c in g.targetlist.Where(c => c.amy == Amy.Red).ToList()) c.SetDamage(-100000, me);
                    ClassParts gate = g.objList.First(p => p.action?.Method.Name == "Gate");
                    me.position = me.body.position = new Vector3(gate.position.X, gate.position.Y, me.position.Z);
                }
                return (g.field == 0 || ++after < 300) && f < 3000;
            });
            Assert.Equal(1, game.field);
            Assert.Equal("STAGE 1 - BOSS", game.stageTitle);
            Assert.False(game.windowFlag);
            Assert.Equal(new[] { me }, game.player.Cast<ClassCore>());
            Assert.Contains(me, game.targetlist);
        }
    }
}
