using System.Linq;
using Microsoft.Xna.Framework;
using XNAseries2;
using Xunit;

namespace XNAseries2.Tests
{
    public class PartsTests
    {
        public PartsTests() => GameRun.NewProcess();

        // The stage-3 boss (neko) and the last boss's body, built as ClassCore builds them: after
        // CreateAnm a speed and a frame's UpdateAnm before any move keep every bone on its clip;
        // the body's template, with a model but no animator, casts no shadow.
        [Fact]
        public void BossPartsKeepTheirClipBeforeAnyMove()
        {
            ClassParts[] parts = null;
            Game1 game = GameRun.Run((g, f) =>
            {
                if (Game1.menu != Menu.Menu) return true;
                parts = new[] { 15, 53 }.Select(i => ((ClassParts)g.classMake.partsList[i]).Clone(true)).ToArray();
                foreach (ClassParts p in parts)
                {
                    p.CreateAnm(g, p.model);
                    p.SetSpeed(0.5f);
                    p.UpdateAnm();
                }
                ClassParts bare = ((ClassParts)g.classMake.partsList[53]).Clone(true);
                bare.shadowFlag = bare.visible = true;
                bare.DrawShadow(Matrix.Identity, Matrix.Identity);
                return false;
            });
            Assert.IsType<ClassNekoParts>(parts[0]);
            Assert.IsType<ClassLastParts>(parts[1]);
            foreach (ClassParts p in parts)
                Assert.All(p.animator.BonePoses, b => Assert.NotNull(b.CurrentController));
        }
    }
}
