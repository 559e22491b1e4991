/*
 * Drives the game through Session and checks music, sound effects and screenshot capture by
 * pressing pad buttons and reading game state. Music reads the game's current music cue, while
 * Playing looks into the XNA AudioEngine for every cue still sounding, which catches a title theme
 * left playing apart from MusicCue. ScreenshotTests runs with a temporary folder as the current
 * directory and counts the image files found there.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace AstroWarz.Tests
{
    public class SoundTests
    {
        static Cue Music(Session s)
        {
            return s.Peek.MusicCue;
        }

        /// <summary>The cues that the sound engine is playing.</summary>
        static List<string> Playing(Session s)
        {
            // GetField finds the non-public instance field by name; the list can hold stopped cues
            // too, so the Where keeps only those sounding.
            FieldInfo active = typeof(AudioEngine).GetField("ActiveCues", BindingFlags.NonPublic | BindingFlags.Instance);
            return ((List<Cue>)active.GetValue((AudioEngine)s.Peek.AudioEngine)).Where(c => c.IsPlaying).Select(c => c.Name).ToList();
        }

        [Fact]
        public void MenusPlayTheTitleThemeARunATrackAndMusicOffStopsIt()
        {
            Session.Play(s =>
            {
                s.ToMenu();
                s.WaitUntil(() => Music(s).IsPlaying, 3, "the music");
                Assert.Equal("TitleTheme", Music(s).Name);
                s.Press(Buttons.A);
                s.WaitUntil(() => Music(s).IsPlaying, 10, "the music");
                // Any of Track1 to Track7 passes, so the test does not depend on which track the
                // run chose.
                Assert.Matches("^Track[1-7]$", Music(s).Name);

                s.Press(Buttons.Start);
                s.Press(Buttons.DPadDown);
                s.Press(Buttons.A);
                Assert.Equal("GSMenu", s.State);
                s.WaitUntil(() => Music(s).IsPlaying, 3, "the music");
                Assert.Equal("TitleTheme", Music(s).Name);
                // This press sequence selects the music-off entry; the number of downs follows the
                // menu's layout.
                s.Press(Buttons.DPadDown);
                s.Press(Buttons.A);
                s.Press(Buttons.DPadDown);
                s.Press(Buttons.DPadDown);
                s.Press(Buttons.DPadDown);
                s.Press(Buttons.A);
                Assert.False(Music(s).IsPlaying);
                // Checking again after 60 frames catches music that comes back later, and the
                // engine check catches a title cue still sounding.
                s.Wait(60);
                Assert.False(Music(s).IsPlaying);
                Assert.DoesNotContain("TitleTheme", Playing(s));
            });
        }

        [Fact]
        public void SoundOffPlaysNoEffect()
        {
            Session.Play(s =>
            {
                s.ToMenu();
                s.Press(Buttons.DPadDown);
                Assert.Contains("MenuSelect", Playing(s));
                s.Press(Buttons.A);
                s.Press(Buttons.DPadDown);
                s.Press(Buttons.DPadDown);
                s.Press(Buttons.A);
                Assert.False(s.Game.SoundOn);
                // Effects already started keep sounding until they end, so the test waits, up to
                // 2000 frames, until only the title theme remains.
                s.WaitUntil(() => Playing(s).All(name => name == "TitleTheme"), 2000, "the effects ending");
                s.Press(Buttons.DPadUp);
                s.Press(Buttons.B);
                s.Press(Buttons.A);
                s.Press(Buttons.Start);
                // After more menu presses, this predicate overload fails on any playing cue not
                // named Track..., so neither an effect nor the title theme may sound.
                Assert.DoesNotContain(Playing(s), name => name.StartsWith("Track") == false);
            });
        }
    }

    public class ScreenshotTests
    {
        [Fact]
        public void LeftStickClickStartsNumberedFramesASecondStopsThem()
        {
            // Files are looked for in a fresh temporary folder made current here; finally restores
            // the old directory and deletes the folder with its contents.
            string folder = Directory.CreateTempSubdirectory().FullName, before = Directory.GetCurrentDirectory();
            Directory.SetCurrentDirectory(folder);
            try
            {
                Session.Play(s =>
                {
                    s.StartRun();
                    s.Press(Buttons.LeftStick);
                    Assert.True(s.Game.TakeScreenShot);
                    s.Press(Buttons.LeftStick);
                    Assert.False(s.Game.TakeScreenShot);
                    // Frames are saved only between the two clicks, so the count falls in 3 to 12,
                    // and ten more frames must add none.
                    int count = s.Game.ScreenCount;
                    Assert.InRange(count, 3, 12);
                    s.Wait(10);
                    Assert.Equal(count, s.Game.ScreenCount);
                    // Both lists are sorted alike, so exactly ScreenShot0.png up to
                    // ScreenShot{count-1}.png must exist and nothing else.
                    string[] files = Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(name => name).ToArray();
                    Assert.Equal(Enumerable.Range(0, count).Select(i => "ScreenShot" + i + ".png").OrderBy(name => name), files);
                    byte[] png = File.ReadAllBytes(Path.Combine(folder, "ScreenShot0.png"));
                    Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png.Take(4));
                    // In the PNG layout bytes 16 to 23 are the header chunk's width and height, so
                    // this pins the saved frame size.
                    Assert.Equal(new byte[] { 0, 0, 5, 0, 0, 0, 2, 0xD0 }, png.Skip(16).Take(8));
                });
            }
            finally
            {
                Directory.SetCurrentDirectory(before);
                Directory.Delete(folder, true);
            }
        }
    }
}
