/*
 * Checks the core of a run: ship movement and the camera that follows it, aiming and the firing
 * rate with and without rapid fire, enemies arriving, chasing, taking damage and raising the
 * level, and what HARD changes. Launches turns the missile pool into the frames at which each
 * missile went from dead to alive, and the firing test compares the gaps between those frames.
 * Steady is called before each check, so random draws take their lowest values.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace AstroWarz.Tests
{
    public class RunTests
    {
        /// <summary>
        /// Stick vectors use XNA's convention, with +Y up; the virtual pad flips Y when it hands
        /// the stick to SDL.
        /// </summary>
        static readonly Vector2 Right = new Vector2(1, 0), Up = new Vector2(0, 1);

        [Fact]
        public void LeftStickMovesShipAndCameraInsideTheArena()
        {
            Session.Play(s =>
            {
                s.StartRun();
                s.Steady();
                Vector3 ship = s.Peek.Player.Position, camera = s.Peek.CameraPosition;
                Assert.Equal(new Vector3(150, 0, 150), ship);
                s.Hold(Session.Sticks(Right, Vector2.Zero), 10);
                Vector3 moved = s.Peek.Player.Position;
                Assert.True(moved.X > ship.X + 5, "the ship moves right");
                // The camera moves by the same X as the ship, to three decimal places, so it keeps
                // a fixed offset.
                Assert.Equal(moved.X - ship.X, ((Vector3)s.Peek.CameraPosition).X - camera.X, 3);
                // 150 frames up and right pin the ship at the arena corner (300, 0, 0): X stops at
                // 300, and stick up lowers Z to 0. The camera stays at (0, 90, 100) from the ship
                // even there.
                s.Hold(Session.Sticks(new Vector2(1, 1), Vector2.Zero), 150);
                Assert.Equal(new Vector3(300, 0, 0), (Vector3)s.Peek.Player.Position);
                Assert.Equal(new Vector3(300, 90, 100), (Vector3)s.Peek.CameraPosition);
            });
        }

        /// <summary>Frames between the launches of missiles while the right stick is held.</summary>
        static List<int> Launches(Session s, int frames)
        {
            List<int> launches = new List<int>();
            // The wrapped array is read once; its Fields elements keep pointing at the game's
            // missiles, so each frame rereads their Alive. Only the first 100 are watched.
            object[] missiles = s.Peek.Missiles;
            // The starting snapshot keeps missiles already flying when the call begins from
            // counting as launches.
            bool[] alive = new bool[100];
            for (int i = 0; i < 100; i++)
            {
                alive[i] = ((dynamic)missiles[i]).Alive;
            }
            for (int frame = 0; frame < frames; frame++)
            {
                s.Wait();
                for (int i = 0; i < 100; i++)
                {
                    bool now = ((dynamic)missiles[i]).Alive;
                    if (now == true && alive[i] == false)
                    {
                        // The frame is counted from 0 within this call; one entry is added for
                        // each missile that came alive on that frame.
                        launches.Add(frame);
                    }
                    alive[i] = now;
                }
            }
            return launches;
        }

        [Fact]
        public void RightStickAimsAndFiresAtTheCooldownRateFasterWithRapidFire()
        {
            Session.Play(s =>
            {
                s.StartRun();
                s.Steady();
                s.Pad.State = Session.Sticks(Vector2.Zero, Right);
                List<int> launches = Launches(s, 100);
                // Aiming with the right stick turns the ship; Rotation.Y is compared to three
                // decimals.
                Assert.Equal(3.18f, (float)s.Peek.Player.Rotation.Y, 3);
                Assert.True(((Vector3)((dynamic)((object[])s.Peek.Missiles)[0]).Velocity).X > 4.9f, "missiles fly where the stick points");
                Assert.InRange(launches.Count, 7, 9);
                // Gaps are checked from the second launch on: launches at 4, 16 and 28 must be 12
                // frames apart, while the gap before the second launch goes unchecked.
                Assert.All(launches.GetRange(1, launches.Count - 2), f => Assert.Equal(12, launches[launches.IndexOf(f) + 1] - f));

                s.Game.RapidFireAmmo = 100;
                // One frame lets rapid fire take effect before its ammo is read as the baseline.
                s.Wait();
                int ammo = s.Game.RapidFireAmmo;
                launches = Launches(s, 60);
                Assert.All(launches.GetRange(1, launches.Count - 2), f => Assert.Equal(5, launches[launches.IndexOf(f) + 1] - f));
                // Each launch under rapid fire uses exactly one round of ammo.
                Assert.Equal(ammo - launches.Count, s.Game.RapidFireAmmo);
            });
        }

        [Fact]
        public void EnemiesComeInAndChaseMissilesKillThemAndKillsRaiseTheLevel()
        {
            Session.Play(s =>
            {
                s.StartRun();
                s.Steady();
                dynamic enemy = ((object[])s.Peek.Enemies)[1];
                Assert.False(enemy.Alive);
                s.WaitUntil(() => enemy.Alive, 310, "the first enemy");
                Vector3 start = enemy.Position;
                // The first enemy must appear outside the 0 to 300 square on X or Z.
                Assert.True(start.X < 0 || start.X > 300 || start.Z < 0 || start.Z > 300, "enemies come in from outside the arena");
                float before = Vector3.Distance(start, s.Peek.Player.Position);
                s.Wait(30);
                Assert.True(Vector3.Distance(enemy.Position, s.Peek.Player.Position) < before - 10, "the enemy chases the ship");

                // Speed 0 keeps the enemy 40 units to the ship's right while the right stick fires
                // at it; the first hit takes its health from 100 to 75.
                enemy.Speed = 0f;
                enemy.Position = (Vector3)s.Peek.Player.Position + new Vector3(40, 0, 0);
                s.Pad.State = Session.Sticks(Vector2.Zero, Right);
                s.WaitUntil(() => enemy.Health < 100, 5, "a hit");
                Assert.Equal(75, enemy.Health);
                s.WaitUntil(() => enemy.Alive == false, 60, "the kill");
                s.Release();
                Assert.Equal(5, s.Game.Score);
                Assert.Equal(1, s.Game.Kills);
                // One kill gives 5 points, and KillsRequired counts up to 1.
                Assert.Equal(1, s.Game.KillsRequired);

                Assert.Equal(6, s.Game.LevelTarget);
                foreach (int level in new[] { 1, 2 })
                {
                    // At level 0 the target is 6. Setting KillsRequired to 5 and adding one kill
                    // reaches it, giving level 1. The next pass does the same with 6 against a
                    // target of 7, giving level 2, where the target is 8 and MaxEnemies is 4.
                    s.Game.KillsRequired = 5 + level - 1;
                    enemy.Alive = true;
                    // Health 25 means one missile kills it within the 8 frames held.
                    enemy.Health = 25;
                    enemy.Position = (Vector3)s.Peek.Player.Position + new Vector3(40, 0, 0);
                    s.Hold(Session.Sticks(Vector2.Zero, Right), 8);
                    s.Release();
                    Assert.Equal(level, s.Game.Level);
                }
                Assert.Equal(4, s.Game.MaxEnemies);
                Assert.Equal(8, s.Game.LevelTarget);
            });
        }

        [Fact]
        public void HardStartsWithNoSpecialWeaponsHarderEnemiesAndBiggerDamage()
        {
            Session.Play(s =>
            {
                // One A on the difficulty option gives HARD; the mode stays DEFAULT.
                s.StartRun(0, 1);
                s.Steady();
                Assert.Equal("HARD", s.Game.Difficulty);
                Assert.Equal(0, s.Game.Teddies);
                Assert.Equal(0, s.Game.SonarBombs);
                Assert.Equal(0, s.Game.Cutters);
                // With no teddies, the right trigger drops nothing and the count stays at 0.
                s.Hold(Session.Sticks(Vector2.Zero, Vector2.Zero, 0, 1));
                s.Release();
                Assert.False(s.Peek.TeddyBomb.Alive);
                Assert.Equal(0, s.Game.Teddies);

                dynamic enemy = ((object[])s.Peek.Enemies)[1];
                // ReSpawnTimer 1 brings the enemy in within five frames, with 200 health where
                // NORMAL gives 100.
                enemy.ReSpawnTimer = 1;
                s.WaitUntil(() => enemy.Alive, 5, "an enemy");
                Assert.Equal(200, enemy.Health);
                enemy.Position = s.Peek.Player.Position;
                s.Wait(30);
                // Thirty frames in contact take the ship from 100 to 85.
                Assert.Equal(85, s.Peek.Player.Health);
            });
        }
    }
}
