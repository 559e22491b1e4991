/*
 * Checks weapons and pickups through Session: each test starts a run, presses triggers or stick
 * clicks, then reads stock counts, kills and score through Peek and Game. Place revives an enemy
 * slot at a chosen spot with full health and zero speed, so each distance to the ship or a weapon
 * stays fixed; Collect puts a pickup on the ship and plays three frames so it is taken.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace AstroWarz.Tests
{
    public class WeaponTests
    {
        /// <summary>Brings enemy slot i in at a spot, standing still.</summary>
        static dynamic Place(Session s, int i, Vector3 position)
        {
            dynamic enemy = ((object[])s.Peek.Enemies)[i];
            enemy.Alive = true;
            enemy.Health = 100;
            enemy.Speed = 0f;
            enemy.Position = position;
            return enemy;
        }

        [Fact]
        public void RightTriggerThrowsTheTeddyALureThatDetonates()
        {
            Session.Play(s =>
            {
                s.StartRun();
                s.Steady();
                dynamic teddy = s.Peek.TeddyBomb;
                // The last value at 1 holds the right trigger fully, and Release lets it go; one
                // throw takes the stock to 2.
                s.Hold(Session.Sticks(Vector2.Zero, Vector2.Zero, 0, 1));
                s.Release();
                Assert.True(teddy.Alive);
                Assert.Equal(2, s.Game.Teddies);
                s.WaitUntil(() => ((Vector3)teddy.Position).Y == 0, 60, "the teddy landing");
                Vector3 landed = teddy.Position;
                Assert.True(Vector3.Distance(landed, s.Peek.Player.Position) > 20, "the teddy flies off");

                // At offset (60, 0, 60) the enemy starts about 84.9 from the teddy, so being under
                // 80 after ten frames at speed 1 means it moved toward the lure.
                dynamic lured = Place(s, 1, landed + new Vector3(60, 0, 60));
                lured.Speed = 1f;
                s.Wait(10);
                Assert.True(Vector3.Distance(lured.Position, landed) < 80, "enemies go for the teddy");
                lured.Speed = 0f;
                // The enemy 5 units away is caught in the blast while the stopped lured one,
                // farther off, survives; TeddyTimer at 20 brings the detonation inside the
                // 25-frame bound.
                dynamic caught = Place(s, 2, landed + new Vector3(5, 0, 0));
                s.Game.TeddyTimer = 20;
                s.WaitUntil(() => teddy.Alive == false, 25, "the detonation");
                Assert.False(caught.Alive);
                Assert.True(lured.Alive);
                Assert.Equal(50, s.Game.Score);
                Assert.Equal(1, s.Game.Kills);
            });
        }

        [Fact]
        public void LeftTriggerSendsTheCutterAfterTheEnemiesUntilItIsSpent()
        {
            Session.Play(s =>
            {
                s.StartRun();
                s.Steady();
                dynamic enemy = Place(s, 1, (Vector3)s.Peek.Player.Position + new Vector3(40, 0, 0));
                dynamic cutter = s.Peek.Cutter;
                // The left trigger stays held past the cutter's end, and the stock still reading 2
                // after Release shows the held trigger launched only one.
                s.Hold(Session.Sticks(Vector2.Zero, Vector2.Zero, 1, 0));
                Assert.True(cutter.Alive);
                Assert.Equal(2, s.Game.Cutters);
                s.WaitUntil(() => enemy.Alive == false, 40, "the cutter's kill");
                Assert.Equal(20, s.Game.Score);
                Assert.Equal(1, s.Game.Kills);
                s.WaitUntil(() => cutter.Alive == false, 10, "the cutter spent");
                s.Release();
                Assert.Equal(2, s.Game.Cutters);
            });
        }

        [Fact]
        public void RightStickClickSetsOffTheSonarWhichReachesOnlySoFar()
        {
            Session.Play(s =>
            {
                s.StartRun();
                s.Steady();
                Vector3 ship = s.Peek.Player.Position;
                // Near at 40 and far at 80 bracket the sonar's reach: only the near one dies, for
                // 50 points.
                dynamic near = Place(s, 1, ship + new Vector3(40, 0, 0));
                dynamic far = Place(s, 2, ship + new Vector3(0, 0, 80));
                s.Press(Buttons.RightStick);
                Assert.Equal(2, s.Game.SonarBombs);
                s.WaitUntil(() => s.Peek.SonarBomb.Alive == false, 10, "the sonar's end");
                Assert.False(near.Alive);
                Assert.True(far.Alive);
                Assert.Equal(50, s.Game.Score);
                // Three more presses leave a stock of 0 and no sonar active.
                s.Press(Buttons.RightStick);
                s.Press(Buttons.RightStick);
                s.Press(Buttons.RightStick);
                Assert.Equal(0, s.Game.SonarBombs);
                Assert.False(s.Peek.SonarBomb.Alive);
            });
        }

        /// <summary>Drops a pickup on the ship and lets the game play a few frames.</summary>
        static void Collect(Session s, string name, float height)
        {
            // Get fetches the pickup by name; the height argument lifts it above the ship.
            dynamic pickup = ((Fields)s.Peek).Get(name);
            pickup.Alive = true;
            pickup.Timer = 1300;
            pickup.Position = (Vector3)s.Peek.Player.Position + new Vector3(0, height, 0);
            s.Wait(3);
        }

        [Fact]
        public void PickupsHealArmAndShieldTheShip()
        {
            Session.Play(s =>
            {
                s.StartRun();
                s.Steady();
                dynamic ship = s.Peek.Player;
                ship.Health = 20;
                // Health arrives a little each frame: three frames after the large pickup it reads
                // 21 to 25, and 100 frames later it is 100 with nothing left queued.
                Collect(s, "HealthPowerUpLarge", 10);
                Assert.InRange((int)ship.Health, 21, 25);
                s.Wait(100);
                Assert.Equal(100, ship.Health);
                Assert.Equal(0, s.Game.HealthQueueIncrease);
                ship.Health = 50;
                // From 50 the small pickup reaches 80, so it adds 30.
                Collect(s, "HealthPowerUpSmall", 10);
                s.Wait(40);
                Assert.Equal(80, ship.Health);

                Collect(s, "RapidFire", 0);
                Assert.Equal(200, s.Game.RapidFireAmmo);
                s.Game.RapidFireAmmo = 900;
                // 900 plus another 200 would be 1100; the ammo stops at 999.
                Collect(s, "RapidFire", 0);
                Assert.Equal(999, s.Game.RapidFireAmmo);

                Collect(s, "TeddyPickup", 0);
                Assert.Equal(3, s.Game.Teddies);
                // At a stock of 3 the pickup stays in play; the test removes it and sets 1, so the
                // next pickup gives 2.
                Assert.True(s.Peek.TeddyPickup.Alive);
                s.Peek.TeddyPickup.Alive = false;
                s.Game.Teddies = 1;
                Collect(s, "TeddyPickup", 0);
                Assert.Equal(2, s.Game.Teddies);
                s.Game.SonarBombs = 2;
                Collect(s, "SonarPickup", 5);
                Assert.Equal(3, s.Game.SonarBombs);
                s.Game.Cutters = 0;
                // RocketPickup refills Cutters, from 0 to 1.
                Collect(s, "RocketPickup", 0);
                Assert.Equal(1, s.Game.Cutters);

                Collect(s, "ShieldPickup", 0);
                Assert.True(s.Game.Invincible);
                Assert.InRange(s.Game.InvincibleTimer, 690, 700);
                // An enemy on the shielded ship dies within three frames, no damage is queued, and
                // the kill scores 5.
                dynamic enemy = Place(s, 1, ship.Position);
                s.Wait(3);
                Assert.False(enemy.Alive);
                Assert.Equal(0, s.Game.HealthQueueDecrease);
                Assert.Equal(5, s.Game.Score);
            });
        }
    }
}
