using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using XNAseries2;
using Xunit;

namespace XNAseries2.Tests
{
    public class PlayTests
    {
        public PlayTests() => GameRun.NewProcess();

        // New game from the title: windows and tutorial panels are clicked away, each customise
        // screen takes the next frame (a second one as wingman from stage 2); step sees every frame.
        static Game1 Play(Func<Game1, int, bool> step)
        {
            int since = 0;
            Menu last = Menu.Start;
            return GameRun.Run((g, f) =>
            {
                since = Game1.menu == last ? since + 1 : 0;
                last = Game1.menu;
                GameRun.Keys();
                GameRun.Mouse(512, 384, (g.windowFlag || g.tecInfo > 0) && since % 60 == 59);
                if (Game1.menu == Menu.Menu && g.stage == 0) GameRun.Keys(Keys.Enter);
                if (Game1.menu == Menu.Make && since % 120 == 20) GameRun.Keys(Keys.A);
                if (Game1.menu == Menu.Make && since % 120 == 100) GameRun.Keys(Keys.Enter);
                return step(g, f);
            });
        }

        static bool Playing(Game1 g) => Game1.menu == Menu.Main && g.stage > 0 && !g.windowFlag && g.tecInfo <= 0;

        // Turns the view toward goal with the mouse, walks there with W, fires with short clicks.
        static void Aim(Game1 g, Vector3 goal, bool fire, int f)
        {
            ClassCore s = g.space;
            float turn = ClassTool.Sabun(s.spaceRotZ, ClassTool.GetArrow(goal.X, goal.Y, s.position.X, s.position.Y));
            GameRun.Mouse(512 - (int)Math.Max(-60, Math.Min(60, turn * 115)), 384, fire && f % 15 < 10);
            if (!fire || (goal - s.position).Length() > 0.5f) GameRun.Keys(Keys.W);
        }

        static IEnumerable<ClassCore> Enemies(Game1 g) => g.targetlist.Where(c => c.amy == Amy.Red && c.life > 0).ToList();

        static int Live(ParticleSystem p) =>
            (int)typeof(ParticleSystem).GetField("count", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(p);

        // Enter opens the info window; a click once it has settled starts stage 1 on the
        // customise screen, with map1_0 loaded.
        [Fact]
        public void NewGameShowsTheInfoWindowThenOpensStageOnesCustomiseScreen()
        {
            bool early = false;
            Game1 g = GameRun.Run((game, f) =>
            {
                GameRun.Keys(Game1.menu == Menu.Menu ? new[] { Keys.Enter } : new Keys[0]);
                GameRun.Mouse(0, 0, f % 40 == 0);
                early |= f % 40 == 1 && game.windowFlag && game.windowCount < 60;
                return Game1.menu != Menu.Make;
            });
            Assert.True(early);
            Assert.Equal(1, g.stage);
            Assert.True(g.newFlag && g.id.useFrame[1]);
            Assert.Equal("STAGE 1", g.stageTitle);
            Assert.Equal(2, g.enemyCount);
        }

        // A/D and the mouse buttons step through the frames; on the weapon page a locked
        // weapon is refused with 49 red ore and unlocked with 50; confirm places the frame.
        [Fact]
        public void CustomiseScreenStepsFramesAndUnlocksAWeaponForFiftyRedOre()
        {
            var selects = new List<int>();
            int at = 0, x = 0, y = 0;
            bool refused = false;
            Game1 g = Play((game, f) =>
            {
                if (Game1.menu != Menu.Make) return at == 0;
                PlayerData p = game.pd[0];
                GameRun.Keys();
                bool press = ++at % 10 == 0;
                if (press) selects.Add(p.select);
                switch (at)
                {
                    case 10: GameRun.Keys(Keys.A); break;
                    case 20: case 30: case 90: case 100: GameRun.Keys(Keys.D); break;
                    case 40: x = 520; y = 648; break;
                    case 50: x = 392; break;
                    case 60: x = 520; break;
                    case 70: x = 680; break;
                    case 110: game.id.ore = 49; x = 552; y = 584; break;
                    case 120: refused = p.weaponSelect && !game.id.setlist[4] && game.id.ore == 49; game.id.ore = 50; break;
                    case 130: x = 808; y = 648; break;
                }
                GameRun.Mouse(x, y, press && at >= 40);
                return true;
            });
            Assert.Equal(new[] { 0, 1, 0, 2, 0, 2, 0 }, selects.Take(7));
            Assert.True(refused);
            Assert.True(g.id.setlist[4]);
            Assert.Equal(0, g.id.ore);
            Assert.Equal(4, g.id.secondary[0]);
            Assert.Same(g.team[0], g.player[0]);
            Assert.Equal(g.startPositon[0], g.team[0].position);
        }

        // After the confirm the intro fades in with bloom off, then play starts with bloom on.
        [Fact]
        public void StageIntroFadesInThenPlayStartsWithBloom()
        {
            bool dark = false;
            Game1 g = Play((game, f) =>
            {
                if (Game1.menu == Menu.Start && game.stage == 1) dark |= !game.bloom.Visible;
                return Game1.menu != Menu.Main || game.stage == 0;
            });
            Assert.True(dark);
            Assert.True(g.bloom.Visible);
            Assert.Equal("STAGE 1", g.stageTitle);
        }

        // Aimed shots down stage 1's enemies (the first always by shots), the gate opens and
        // walking into it loads the boss field with the player still in play; the weapon stays on
        // its core's weapon bone all along. The shots' explosion particles are gone 2 s (their Duration) after Esc.
        [Fact]
        public void ShotsDownStageOnesEnemiesAndTheGateLeadsToTheBossField()
        {
            int particles = 0, left = -1, firstDown = -1;
            float drift = 0, travel = 0;
            bool through = false;
            Vector3 start = Vector3.Zero;
            Stopwatch wait = null;
            Game1 g = Play((game, f) =>
            {
                if (through)
                {
                    GameRun.Keys(Keys.Escape);
                    wait = wait ?? Stopwatch.StartNew();
                    game.IsFixedTimeStep = wait.Elapsed.TotalSeconds < 2.1;
                    left = Live(game.explosionParticles);
                    return game.IsFixedTimeStep;
                }
                if (!Playing(game)) return true;
                ClassCore s = game.space, enemy = game.faintCount == game.enemyCount ? null
                    : Enemies(game).OrderBy(c => (c.position - s.position).Length()).FirstOrDefault();
                if (game.field == 1) return through = game.player.Contains(s) && game.stageTitle == "STAGE 1 - BOSS";
                // Once shots have downed one, the rest fall after a while even when the bot is stuck.
                if (game.faintCount > 0 && firstDown < 0) firstDown = f;
                if (firstDown >= 0 && f - firstDown > 3000) foreach (ClassCore c in Enemies(game)) c.SetDamage(-100000, s);
                // The first frame after the tutorial panel still shows the weapon where the
                // customise screen left it: the cores update from the next frame on.
                if (start == Vector3.Zero) start = s.position;
                else drift = Math.Max(drift, (s.weapon.position - s.body.position).Length());
                travel = Math.Max(travel, (s.position - start).Length());
                particles = Math.Max(particles, Live(game.explosionParticles));
                Aim(game, enemy?.position ?? game.objList.First(p => p.type == XNAseries2.Type.Gate).position, enemy != null, f);
                return true;
            });
            Assert.True(through);
            Assert.True(travel > 0.5f);
            Assert.InRange(drift, 0.001f, 0.1f);
            Assert.True(particles > 0);
            Assert.Equal(0, left);
        }

        // With every player core down for 200 frames the game-over window shows and the stage
        // is played again from its customise screen.
        [Fact]
        public void GameOverWhenEveryPlayerCoreIsDown()
        {
            bool hit = false, over = false;
            Game1 g = Play((game, f) =>
            {
                if (Playing(game)) foreach (ClassCore c in game.player) hit |= !c.SetDamage(-100000, null);
                over |= hit && game.windowFlag && game.stage == 0;
                return !(over && Game1.menu == Menu.Make);
            });
            Assert.True(over);
            Assert.Equal(Menu.Make, Game1.menu);
            Assert.Equal(1, g.stage);
        }

        // F1 debug, F2 steps the bloom presets round, F7 takes the red cores off, F3 loads the
        // next field, F4 held skips to the next stage.
        [Fact]
        public void DebugKeysCycleBloomRemoveEnemiesAndSkipFieldsAndStages()
        {
            var presets = new List<BloomSettings>();
            int at = 0;
            bool removed = false, fieldOne = false;
            Game1 g = Play((game, f) =>
            {
                if (!Playing(game) || game.stage != 1) return Game1.menu != Menu.Make || game.stage != 2;
                at++;
                if (at == 1) GameRun.Keys(Keys.F1);
                if (at >= 10 && at <= 20 && at % 2 == 0) GameRun.Keys(Keys.F2);
                if (at >= 11 && at <= 21 && at % 2 == 1) presets.Add(game.bloom.Settings);
                if (at == 30) GameRun.Keys(Keys.F7);
                if (at == 32) removed = !Enemies(game).Any() && game.faintCount == game.enemyCount - 1;
                if (at == 40) GameRun.Keys(Keys.F3);
                if (at == 42) fieldOne = game.field == 1 && game.stageTitle == "STAGE 1 - BOSS" && game.player.Count == 1;
                if (at > 50) GameRun.Keys(Keys.F4);
                return true;
            });
            Assert.True(g.debugFlag);
            Assert.Equal(new[] { 4, 5, 0, 1, 2, 3 }, presets.Select(p => Array.IndexOf(BloomSettings.PresetSettings, p)));
            Assert.True(removed);
            Assert.True(fieldOne);
            Assert.Equal("STAGE 2", g.stageTitle);
        }

        // Stages 1-5: each loads, is cleared once its enemies (bosses tyuur and tank among them,
        // after they have moved) are defeated, and leads on to the next; after 5 the end window
        // and the title.
        [Fact]
        public void StagesOneToFiveEachClearAndLeadToTheNext()
        {
            var titles = new List<string>();
            var first = new Dictionary<ClassCore, Vector3>();
            var moved = new HashSet<string>();
            Game1 g = Play((game, f) =>
            {
                if (game.stageTitle?.StartsWith("STAGE") == true && !titles.Contains(game.stageTitle)) titles.Add(game.stageTitle);
                if (!Playing(game)) return !game.id.vs;
                foreach (ClassCore c in Enemies(game))
                    if (!first.ContainsKey(c)) first[c] = c.position;
                    else if ((c.position - first[c]).Length() > 0.05f)
                    {
                        moved.Add(c.name);
                        c.SetDamage(-100000, game.space);
                    }
                if (game.faintCount == game.enemyCount && game.field < game.lastField && f % 60 == 0) GameRun.Keys(Keys.F3);
                return true;
            });
            Assert.Equal(new[] { "STAGE 1", "STAGE 1 - BOSS", "STAGE 2", "STAGE 2 - FIELD 2", "STAGE 2 - BOSS", "STAGE 3",
                "STAGE 4", "STAGE 4 - BOSS", "STAGE 5", "STAGE 5 - LAST" }, titles);
            Assert.Equal(Menu.Menu, Game1.menu);
            Assert.Contains("ENDSOME", moved);
            Assert.Contains("LANGERIN", moved);
        }
    }
}
