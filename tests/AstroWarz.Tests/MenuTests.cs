/*
 * Walks the front end with the virtual pad: which button leaves the press-start screen, how the
 * main-menu choice moves with the D-pad and the left stick, how the options cycle their values,
 * and that Quit ends the game. Each Press holds its buttons for four frames and then releases them
 * for four, so the game sees one press followed by one release. Menu highlights are checked by the
 * name of the texture the game picked, read through s.Peek.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace AstroWarz.Tests
{
    public class MenuTests
    {
        [Fact]
        public void StartOnAPadGivesThatPadControlAndOpensTheMainMenu()
        {
            Session.Play(s =>
            {
                s.WaitUntil(() => s.State == "GSIntro", 5, "the intro");
                // The intro timer is set forward so that the press-start screen arrives within the
                // five frames allowed below.
                s.Game.Timer = 559;
                s.WaitUntil(() => s.State == "GSPressStart", 5, "the press-start screen");
                // A alone must not leave the press-start screen; only Start does.
                s.Press(Buttons.A);
                Assert.Equal("GSPressStart", s.State);
                s.Press(Buttons.Start);
                Assert.Equal("GSMenu", s.State);
                // The virtual pad is the only controller attached, and pressing Start on it makes
                // it player 1.
                Assert.Equal(1, s.Game.PlayerNum);
            });
        }

        [Fact]
        public void MainMenuMovesAmongItsThreeItemsAndHelpBlocksIt()
        {
            Session.Play(s =>
            {
                s.ToMenu();
                Assert.Equal(1, s.Game.MenuChoice);
                // The left stick pushed down moves the menu just as DPadDown does.
                s.Hold(Session.Sticks(new Vector2(0, -1), Vector2.Zero));
                s.Release();
                Assert.Equal(2, s.Game.MenuChoice);
                Assert.Equal(@"Menus\MainMenu2", ((Texture2D)s.Peek.MainMenu).Name);
                s.Press(Buttons.DPadDown);
                // The second DPadDown finds choice 3 already selected and leaves it there, so the
                // menu does not wrap past its last item.
                s.Press(Buttons.DPadDown);
                Assert.Equal(3, s.Game.MenuChoice);
                s.Press(Buttons.DPadUp);
                // Up three times from 3: the D-pad gives 2, the stick gives 1, and the last press
                // leaves 1, so the top does not wrap either.
                s.Hold(Session.Sticks(new Vector2(0, 1), Vector2.Zero));
                s.Release();
                s.Press(Buttons.DPadUp);
                Assert.Equal(1, s.Game.MenuChoice);

                // RightShoulder toggles the help screen; while help shows, DPadDown and A change
                // neither the choice nor the state.
                s.Press(Buttons.RightShoulder);
                Assert.True(s.Game.ShowHelp);
                s.Press(Buttons.DPadDown);
                s.Press(Buttons.A);
                Assert.Equal(1, s.Game.MenuChoice);
                Assert.Equal("GSMenu", s.State);
                s.Press(Buttons.RightShoulder);
                Assert.False(s.Game.ShowHelp);
                s.Press(Buttons.DPadDown);
                Assert.Equal(2, s.Game.MenuChoice);
            });
        }

        [Fact]
        public void OptionsCycleModeDifficultySoundAndMusicAndBIsRefusedOnLockedBoss()
        {
            Session.Play(s =>
            {
                s.ToMenu();
                // Choice 2 on the main menu opens the options, which start at choice 1, the game
                // mode.
                s.Press(Buttons.DPadDown);
                s.Press(Buttons.A);
                Assert.Equal("GSOptions", s.State);
                Assert.Equal(1, s.Game.MenuChoice);
                // Each A moves the game mode one step on from DEFAULT; after four steps BOSS
                // BATTLE is reached, and GameMode is 5.
                foreach (string mode in new[] { "AGAINST THE CLOCK", "SURVIVAL", "HEALTH DRAIN", "BOSS BATTLE" })
                {
                    s.Press(Buttons.A);
                    Assert.Equal(mode, s.Game.GameModeString);
                }
                Assert.Equal(5, s.Game.GameMode);
                // B does not leave the options while BOSS BATTLE is chosen and boss mode has not
                // been unlocked.
                s.Press(Buttons.B);
                Assert.Equal("GSOptions", s.State);
                // A fifth step wraps back to DEFAULT, mode 1, after which B is accepted again.
                s.Press(Buttons.A);
                Assert.Equal("DEFAULT", s.Game.GameModeString);
                Assert.Equal(1, s.Game.GameMode);

                s.Press(Buttons.DPadDown);
                Assert.Equal(@"Menus\Options2", ((Texture2D)s.Peek.OptionsMenu).Name);
                // Difficulty cycles NORMAL, HARD, EXTREME and back to NORMAL, one step per A.
                foreach (string difficulty in new[] { "HARD", "EXTREME", "NORMAL" })
                {
                    s.Press(Buttons.A);
                    Assert.Equal(difficulty, s.Game.Difficulty);
                }

                s.Press(Buttons.DPadDown);
                s.Press(Buttons.A);
                Assert.False(s.Game.SoundOn);
                Assert.Equal("OFF", s.Game.SoundString);
                s.Press(Buttons.A);
                Assert.True(s.Game.SoundOn);
                Assert.Equal("ON", s.Game.SoundString);

                // Two DPadDown presses from sound, choice 3, reach music at choice 4.
                s.Press(Buttons.DPadDown);
                s.Press(Buttons.DPadDown);
                Assert.Equal(4, s.Game.MenuChoice);
                s.Press(Buttons.A);
                Assert.False(s.Game.MusicOn);
                Assert.Equal("OFF", s.Game.MusicString);
                s.Press(Buttons.A);
                Assert.True(s.Game.MusicOn);

                // B returns to the main menu with the choice reset to 1, not left on Options at 2.
                s.Press(Buttons.B);
                Assert.Equal("GSMenu", s.State);
                Assert.Equal(1, s.Game.MenuChoice);
            });
        }

        [Fact]
        public void QuitInTheMainMenuEndsTheGame()
        {
            // Play returns the session once the game loop ends. Quitting ends Game.Run before the
            // script finishes, so Play sets Ended, and the pending Wait(30) returns early.
            Session session = Session.Play(s =>
            {
                s.ToMenu();
                s.Press(Buttons.DPadDown);
                s.Press(Buttons.DPadDown);
                s.Press(Buttons.A);
                s.Wait(30);
            });
            Assert.True(session.Ended);
            Assert.True(session.Game.QuittingGame);
        }
    }
}
