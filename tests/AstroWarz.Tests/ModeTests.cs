/*
 * Checks the four game modes and the trial licence through whole runs. StartRun's first argument
 * is how many times A is pressed on the game-mode option, counting on from DEFAULT: 1 gives
 * AGAINST THE CLOCK, 2 SURVIVAL, 3 HEALTH DRAIN and 4 BOSS BATTLE, the order MenuTests cycles
 * through. Guide.IsTrialMode is a static that every Session in the process shares, so the test
 * that clears it sets it back in a finally block; the assembly attribute keeps tests from running
 * in parallel.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace AstroWarz.Tests
{
    public class ModeTests
    {
        /// <summary>Drops the timer pickup on the ship with this much time left.</summary>
        static void CollectTimer(Session s, int minutes, int seconds)
        {
            // Example: with 0:30 left, the pickup must leave 1:10, and with 0:10 left it must
            // leave 0:50, so each pickup adds forty seconds.
            s.Game.Minutes2 = minutes;
            s.Game.Seconds2 = seconds;
            dynamic pickup = s.Peek.TimerPickup;
            pickup.Alive = true;
            pickup.Position = s.Peek.Player.Position;
            // Two frames are enough for the game to see the overlap and take the pickup, which the
            // assertion checks.
            s.Wait(2);
            Assert.False(pickup.Alive);
        }

        /// <summary>Kills once more than level 9 needs, nine levels after the last bonus life.</summary>
        static void ReachLevelTen(Session s)
        {
            s.Steady();
            s.Game.Level = 9;
            s.Game.LifeUp = 9;
            s.Game.KillsRequired = s.Game.LevelTarget + 1;
            s.WaitUntil(() => s.Game.Level == 10, 3, "level 10");
            // One more frame lets the game act on level 10 before the caller checks the state and
            // the lives.
            s.Wait();
        }

        [Fact]
        public void AgainstTheClockCountsDownFromFourMinutesEndsAtZeroAndTheTimerAddsForty()
        {
            Session.Play(s =>
            {
                s.StartRun(1);
                s.Steady();
                Assert.Equal(4, s.Game.Minutes2);
                Assert.Equal(0, s.Game.Seconds2);
                // Frames run unpaced because IsFixedTimeStep is off, so a second of game time can
                // take many frames and the budget is wide.
                s.WaitUntil(() => s.Game.Minutes2 == 3, 5000, "the first second");
                Assert.Equal(59, s.Game.Seconds2);

                CollectTimer(s, 0, 30);
                Assert.Equal(1, s.Game.Minutes2);
                Assert.Equal(10, s.Game.Seconds2);
                CollectTimer(s, 0, 10);
                Assert.Equal(0, s.Game.Minutes2);
                Assert.Equal(50, s.Game.Seconds2);

                // With one second left, the clock runs out at 0:00 and the run goes to results
                // rather than below zero.
                s.Game.Seconds2 = 1;
                s.WaitUntil(() => s.State == "GSResults", 5000, "the end of time");
                Assert.Equal(0, s.Game.Seconds2);
            });
        }

        [Fact]
        public void SurvivalHasNoSpareLifeAndHealthDrainTakesOneASecond()
        {
            Session.Play(s =>
            {
                s.StartRun(2);
                s.Steady();
                Assert.Equal(0, s.Game.Lives);
                // Even with LifeUp set to 10, a frame of play gives survival no spare life.
                s.Game.LifeUp = 10;
                s.Wait();
                Assert.Equal(0, s.Game.Lives);

                s.Peek.Player.Health = 1;
                s.Game.HealthQueueDecrease = 1;
                s.WaitUntil(() => s.State == "GSResults", 5, "the results");
                s.Press(Buttons.DPadDown);
                s.Press(Buttons.A);
                // The options keep the mode from the last run, so one A step moves SURVIVAL on to
                // HEALTH DRAIN.
                s.Choose(1, 0);
                Assert.Equal("HEALTH DRAIN", s.Game.GameModeString);
                s.Press(Buttons.A);
                s.Steady();
                Assert.Equal(3, s.Game.Lives);
                s.Game.MaxEnemies = 1;
                // By two seconds in, health has gone from 100 to 98. The queue stays empty, so the
                // drain is taken from health directly and not through HealthQueueDecrease.
                s.WaitUntil(() => s.Game.Seconds == 2, 10000, "two seconds");
                Assert.Equal(98, s.Peek.Player.Health);
                Assert.Equal(0, s.Game.HealthQueueDecrease);
            });
        }

        [Fact]
        public void BossBattleTheTeddyDropsTheBubbleThenMissilesBeatTheMothershipAndTheNextRunStartsAfresh()
        {
            Session.Play(s =>
            {
                // Without the unlock, the options would refuse B on BOSS BATTLE, as MenuTests
                // shows.
                s.Game.BossModeUnlocked = true;
                s.StartRun(4);
                s.Steady();
                dynamic boss = s.Peek.MotherShip, bubble = s.Peek.BossBubble, teddy = s.Peek.TeddyBomb;
                Assert.Equal(1000, boss.Health);
                Assert.True(bubble.Alive);
                Assert.Equal(0, s.Game.Level);
                Assert.Equal(@"Images\HUD2", ((Texture2D)s.Peek.HUD).Name);
                s.WaitUntil(() => ((Cue)s.Peek.MusicCue).Name == "FinalBoss", 10, "the boss music");

                Vector3 ship = s.Peek.Player.Position;
                // With the mothership 60 units ahead in -Z and the right stick up, the ship fires
                // at it for 30 frames, yet the boss's health stays at 1000 while the bubble is up.
                boss.Position = ship + new Vector3(0, 0, -60);
                s.Hold(Session.Sticks(Vector2.Zero, new Vector2(0, 1)), 30);
                s.Release();
                Assert.Equal(1000, boss.Health);

                // The right trigger drops the teddy bomb. Once it lands, the boss is moved beside
                // it and TeddyTimer is cut short, so the blast removes the bubble and stuns the
                // boss.
                s.Hold(Session.Sticks(Vector2.Zero, Vector2.Zero, 0, 1));
                s.Release();
                s.WaitUntil(() => ((Vector3)teddy.Position).Y == 0, 60, "the teddy landing");
                boss.Position = (Vector3)teddy.Position + new Vector3(30, 0, 0);
                s.Game.TeddyTimer = 10;
                s.WaitUntil(() => teddy.Alive == false, 15, "the detonation");
                Assert.False(bubble.Alive);
                Assert.True(s.Game.Stunned);

                boss.Position = (Vector3)s.Peek.Player.Position + new Vector3(0, 0, -60);
                // Setting Pad.State directly keeps the stick held across every frame WaitUntil
                // plays; a single hit takes one point, 1000 to 999.
                s.Pad.State = Session.Sticks(Vector2.Zero, new Vector2(0, 1));
                s.WaitUntil(() => boss.Health < 1000, 20, "a hit on the mothership");
                Assert.Equal(999, boss.Health);
                boss.Health = 1;
                s.WaitUntil(() => s.State == "GSResults", 30, "the boss beaten");
                s.Release();
                Assert.True(s.Game.BossDefeated);
                Assert.True(s.Game.Score > 100000);
                Color[] frame = s.Capture();
                Assert.True(Session.Bright(frame, new Rectangle(700, 600, 400, 30)) > 50, "BOSS DEFEATED shows");

                // Leaves a cutter attack in progress at the end of the run so the check below can
                // see that play-again clears BossBusy.
                s.Game.BossBusy = true;
                s.Peek.BossCutter.Alive = true;
                s.Press(Buttons.A);
                Assert.Equal("GSPlay", s.State);
                Assert.False(s.Game.BossBusy, "a cutter attack cut short by the end of the last run holds back none in this one");
            });
        }

        [Fact]
        public void TheTrialSaysSoInTheMenuAndEndsTheRunAtLevelTen()
        {
            Session.Play(s =>
            {
                s.ToMenu();
                // The rectangle at (600, 200) holds the TRIAL MODE line, which must have
                // near-white pixels here and none when bought.
                Assert.True(Session.Bright(s.Capture(), new Rectangle(600, 200, 500, 30)) > 50, "the TRIAL MODE line");
                s.Press(Buttons.A);
                ReachLevelTen(s);
                Assert.Equal("GSResults", s.State);
            });
        }

        [Fact]
        public void BoughtTheMenuHasNoTrialLineAndLevelTenGoesOnWithABonusLife()
        {
            // Cleared only for this test and restored in finally, so a failing assertion cannot
            // leave later Sessions out of trial mode.
            Guide.IsTrialMode = false;
            try
            {
                Session.Play(s =>
                {
                    s.ToMenu();
                    Assert.Equal(0, Session.Bright(s.Capture(), new Rectangle(600, 200, 500, 30)));
                    s.Press(Buttons.A);
                    ReachLevelTen(s);
                    Assert.Equal("GSPlay", s.State);
                    // Three starting lives plus the bonus life given at level 10.
                    Assert.Equal(4, s.Game.Lives);
                });
            }
            finally
            {
                Guide.IsTrialMode = true;
            }
        }
    }
}
