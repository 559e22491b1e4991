/*
 * Times the boot from the first GSIntro frame to GSPressStart and records which splash texture
 * shows on the way.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace AstroWarz.Tests
{
    public class StartTests
    {
        [Fact]
        public void LoadsThenShowsThreeSplashScreensOver560FramesThenPressStart()
        {
            List<string> splashes = new List<string>();
            int start = 0;
            Session.Play(s =>
            {
                s.WaitUntil(() => s.State == "GSIntro", 5, "the intro");
                start = s.Frame;
                s.WaitUntil(() =>
                {
                    string name = ((Texture2D)s.Peek.SplashScreen).Name;
                    // Only a change of texture is added, so the many frames of one splash count
                    // once.
                    if (splashes.Count == 0 || splashes[splashes.Count - 1] != name)
                    {
                        splashes.Add(name);
                    }
                    return s.State == "GSPressStart";
                }, 600, "the press-start screen");
                // The elapsed frame count must fall within five of 560.
                Assert.InRange(s.Frame - start, 555, 565);
            });
            Assert.Equal(new[] { @"Menus\SplashScreen1", @"Menus\SplashScreen2", @"Menus\SplashScreen3" }, splashes);
        }
    }
}
