/*
 * Plays whole runs through Session.Play to check how the ship loses health and lives, how pausing
 * works, and what the results screen shows and offers. Each script sets game fields directly,
 * through s.Game or, for the game's internal objects, through the Fields wrapper s.Peek. It then
 * lets frames pass with Wait, WaitUntil, Hold or Press and asserts on what the game made of them.
 * Steady is called first where chance could change the outcome, so every random draw takes its
 * lowest value.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace AstroWarz.Tests
{
    public class LifeTests
    {
        [Fact]
        public void ContactHurtsAndAtNoHealthTheShipBlowsUpAndComesBackAtTheCentre()
        {
            Session.Play(s =>
            {
                s.StartRun();
                s.Steady();
                // Fields rereads the field on every access, so ship and enemy follow the game's
                // own objects from frame to frame; the WaitUntil conditions below depend on that.
                dynamic ship = s.Peek.Player;
                dynamic enemy = ((object[])s.Peek.Enemies)[1];
                enemy.Alive = true;
                // Putting the enemy on the ship forces contact; three frames later the enemy must
                // be dead and the ship must have lost exactly one point of health.
                enemy.Position = ship.Position;
                s.Wait(3);
                Assert.False(enemy.Alive);
                Assert.Equal(99, ship.Health);

                // Moving the ship off its spawn point first means the later centre assertion
                // proves the ship was put back, not that it never moved.
                s.Hold(Session.Sticks(new Vector2(1, 0), Vector2.Zero), 20);
                s.Release();
                // The queued loss of 200 is more than the 99 left, yet Health is asserted to stop
                // at 0 rather than go negative.
                s.Game.HealthQueueDecrease = 200;
                s.WaitUntil(() => ship.Alive == false, 110, "the ship blowing up");
                Assert.Equal(0, ship.Health);
                Assert.True(((object[])s.Peek.Explosions)[0] is Fields explosion && ((dynamic)explosion).Alive);
                // The life is not taken at the moment of death: Lives is still 3 here and drops to
                // 2 only once the ship is back.
                Assert.Equal(3, s.Game.Lives);
                Assert.Equal("GSPlay", s.State);
                s.WaitUntil(() => ship.Alive == true, 400, "the ship coming back");
                Assert.Equal(new Vector3(150, 0, 150), (Vector3)ship.Position);
                // The camera returns with the ship, at the same (0, 90, 100) offset from the ship
                // that RunTests sees.
                Assert.Equal(new Vector3(150, 90, 250), (Vector3)s.Peek.CameraPosition);
                Assert.Equal(2, s.Game.Lives);
                Assert.True(s.Game.Invincible);
                Assert.Equal(0, s.Game.HealthQueueDecrease);
                s.Wait(20);
                // Health is not restored at once: twenty frames after the return it must lie
                // between 20 and 30.
                Assert.InRange((int)ship.Health, 20, 30);

                s.Game.Lives = 0;
                // With no lives left and no queued gain to offset the drain, the same 200 loss
                // must end the run on the results screen instead of bringing the ship back.
                s.Game.HealthQueueIncrease = 0;
                s.Game.HealthQueueDecrease = 200;
                s.WaitUntil(() => s.State == "GSResults", 110, "the results");
            });
        }

        [Fact]
        public void StartOrGuidePausesTheRunAndTheMusicResumeGoesOnQuitLeaves()
        {
            Session.Play(s =>
            {
                s.StartRun();
                s.WaitUntil(() => ((Cue)s.Peek.MusicCue).IsPlaying, 10, "the music");
                // Start pauses the run and the music cue with it; MusicCue comes back unwrapped
                // because Cue is a public type.
                s.Press(Buttons.Start);
                Assert.True(s.Game.Paused);
                Assert.True(((Cue)s.Peek.MusicCue).IsPaused);
                Vector3 ship = s.Peek.Player.Position;
                // Stick down while paused must leave the ship where it was and move the pause menu
                // to choice 2, shown by the PauseMenu2 texture.
                s.Hold(Session.Sticks(new Vector2(0, -1), Vector2.Zero));
                s.Release();
                Assert.Equal(ship, (Vector3)s.Peek.Player.Position);
                Assert.Equal(2, s.Game.MenuChoice);
                Assert.Equal(@"Menus\PauseMenu2", ((Texture2D)s.Peek.PauseMenu).Name);
                s.Press(Buttons.DPadUp);
                s.Press(Buttons.A);
                Assert.False(s.Game.Paused);
                Assert.False(((Cue)s.Peek.MusicCue).IsPaused);
                Assert.Equal("GSPlay", s.State);

                // BigButton, the Guide button on the virtual pad, pauses the run just as Start
                // does.
                s.Press(Buttons.BigButton);
                Assert.True(s.Game.Paused);
                s.Press(Buttons.DPadDown);
                s.Press(Buttons.A);
                Assert.Equal("GSMenu", s.State);
                Assert.Equal(1, s.Game.MenuChoice);

                s.Press(Buttons.A);
                Assert.Equal("GSPlay", s.State);
                Assert.False(s.Game.Paused);
                // Only one virtual pad is attached, so handing control to player 2 leaves the
                // controlling pad absent, and the game is expected to pause itself within two
                // frames.
                s.Game.PlayerNum = 2;
                s.Wait(2);
                Assert.True(s.Game.Paused);
            });
        }

        [Fact]
        public void ResultsShowTheRunAndOfferPlayAgainAndTheMainMenu()
        {
            Session.Play(s =>
            {
                s.StartRun();
                s.Steady();
                s.Game.Lives = 0;
                s.Game.Score = 1234;
                s.Game.Kills = 7;
                s.Peek.Player.Health = 1;
                // With health 1, a queued loss of 1 and no lives left, the run ends on the results
                // screen within five frames.
                s.Game.HealthQueueDecrease = 1;
                s.WaitUntil(() => s.State == "GSResults", 5, "the results");
                Color[] frame = s.Capture();
                foreach (int row in new[] { 260, 300, 340, 380, 420 })
                {
                    // Session.Bright counts near-white pixels in a 1280-wide frame; each stats row
                    // must show some text.
                    Assert.True(Session.Bright(frame, new Rectangle(210, row, 1000, 30)) > 50, "a value at row " + row);
                }
                Assert.True(Session.Bright(frame, new Rectangle(700, 500, 400, 30)) > 50, "the game mode");
                // The row at y 600 stays dark because the boss was not beaten; ModeTests finds
                // BOSS DEFEATED lit in the same rectangle.
                Assert.Equal(0, Session.Bright(frame, new Rectangle(700, 600, 400, 30)));

                s.Press(Buttons.DPadDown);
                Assert.Equal(@"Menus\Results2", ((Texture2D)s.Peek.ResultsMenu).Name);
                s.Press(Buttons.DPadUp);
                // Choice 1, play again, starts a fresh run with score, kills, lives and health all
                // reset.
                s.Press(Buttons.A);
                Assert.Equal("GSPlay", s.State);
                Assert.Equal(0, s.Game.Score);
                Assert.Equal(0, s.Game.Kills);
                Assert.Equal(3, s.Game.Lives);
                Assert.Equal(100, s.Peek.Player.Health);

                s.Game.Lives = 0;
                s.Game.HealthQueueDecrease = 200;
                s.WaitUntil(() => s.State == "GSResults", 110, "the results");
                s.Press(Buttons.DPadDown);
                s.Press(Buttons.A);
                Assert.Equal("GSMenu", s.State);
                Assert.Equal(1, s.Game.MenuChoice);
            });
        }
    }
}
