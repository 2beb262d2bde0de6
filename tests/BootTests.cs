using Microsoft.Xna.Framework.Input;
using XNAseries2;
using Xunit;

namespace XNAseries2.Tests
{
    public class BootTests
    {
        public BootTests() => GameRun.NewProcess();

        // The start screen loads the settings, the audio, every model and the seven team cores,
        // then opens the title menu.
        [Fact]
        public void BootReachesTheTitleWithTheTeamBuilt()
        {
            Game1 g = GameRun.Run((game, frame) => Game1.menu != Menu.Menu);
            Assert.Equal(Menu.Menu, Game1.menu);
            for (int i = 0; i < 7; i++) Assert.NotNull(g.team[i]);
            Assert.Same(g.team[0], g.pd[0].core);
            Assert.True(g.id.screenMode);
            Assert.Equal(50, g.id.mouseSpeed);
        }

        // The font's texture cache: after Clear a name loads afresh, not the disposed texture.
        [Fact]
        public void TextureCacheLoadsAfreshAfterClear()
        {
            bool before = false, after = true;
            GameRun.Run((g, frame) =>
            {
                Microsoft.Xna.Framework.Graphics.Texture2D font = g.TextureCache["image/font"];
                g.TextureCache.Clear();
                before = font.IsDisposed;
                after = g.TextureCache["image/font"].IsDisposed;
                return false;
            });
            Assert.True(before);
            Assert.False(after);
        }
    }
}
