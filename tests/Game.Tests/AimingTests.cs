/*
 * Drives a GameRun from the hangar into a match and checks the aiming code frame by frame: how the
 * aim timer fills and drains, how the aiming HUD's radius follows it, how a long-range main weapon
 * locks on and fires its missiles, and where the lead point and aim point fall. Begun brings each
 * run to the same start, with the camera and the local ship at the origin facing +z. The tests
 * then move the camera, the enemy or the weapon and advance frames with GameRun.Steps. Timings
 * count frames: 30 steps fill half the timer of a 2-second weapon.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DarkTonic.MasterAudio;
using DraviBex.SharedLogic;
using Newtonsoft.Json;
using Submarines;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    public class AimingTests
    {
        /// <summary>
        /// From the start through the map screen's play button until the match has begun; the
        /// camera at the origin looking along z, the local ship there too and an enemy bot.
        /// </summary>
        private static void Begun(GameRun run, out PlayerController local, out PlayerController enemy, out CameraTargetingControl control)
        {
            // Order matters: the main screen must exist before its _battleButton is tapped,
            // _playButton is looked up on GameRun.Top only after that tap, and three steps then
            // let the match begin.
            run.ToHangar();
            // Tap's result is asserted so that a tap that did not happen fails here rather than in
            // a later, less clear check.
            Assert.True(GameRun.Tap(Object.FindObjectOfType<UiMainScreenController>(), "_battleButton"));
            GameRun.At(GameRun.Top, "_playButton").GetComponent<Button>().onClick.Invoke();
            GameRun.Steps(3);
            local = PlayerController.GlobalPlayer;
            var team = local.GetTeam();
            // First throws if PlayerList holds no bot on another team, so a match without an enemy
            // bot stops the test here.
            enemy = PlayerController.PlayerList.First(p => p.IsBot() && p.GetTeam() != team);
            control = CameraControl.Instance.GetComponent<CameraTargetingControl>();
            // The reset comes after the three steps, so whatever the first frames did to the
            // camera and the ship is overwritten.
            CameraControl.Instance.transform.position = Vector3.zero;
            CameraControl.Instance.transform.rotation = Quaternion.identity;
            local.transform.position = Vector3.zero;
            local.transform.rotation = Quaternion.identity;
        }

        /// <summary>
        /// Sets the yaw absolutely; with the ship facing +z, the yaw is also the angle between the
        /// camera and the ship's heading.
        /// </summary>
        private static void Turn(float yaw)
        {
            CameraControl.Instance.transform.rotation = Quaternion.Euler(0f, yaw, 0f);
        }

        /// <summary>
        /// A sharp turn of the camera empties the timer: the turn is measured at the end of a frame
        /// and costs 0.06 a degree on the next.
        /// </summary>
        private static void EmptyTimer(WeaponAimingSystem system)
        {
            var camera = CameraControl.Instance.transform;
            // Adds 20 degrees to whatever the rotation is, so the timer empties wherever the
            // camera points: 20 × 0.06 = 1.2, more than a full timer of 1.
            camera.rotation = Quaternion.Euler(0f, 20f, 0f) * camera.rotation;
            GameRun.Steps(2);
            Assert.Equal(0f, system.GetAimingTimer());
        }

        /// <summary>
        /// Compares each component rounded to precision decimal places, 3 by default, because
        /// Vector3.Equals is exact.
        /// </summary>
        private static void Near(Vector3 expected, Vector3 actual, int precision = 3)
        {
            Assert.Equal(expected.x, actual.x, precision);
            Assert.Equal(expected.y, actual.y, precision);
            Assert.Equal(expected.z, actual.z, precision);
        }

        [Fact]
        public void TheAimTimerFillsOverTheWeaponsDurationAndSlowerUnderDepressurization()
        {
            using (var run = new GameRun())
            {
                Begun(run, out var local, out var enemy, out var control);
                var system = Assert.IsType<DefaultAimingSystem>(control.AimingSystem);
                var hud = local.GetHud();
                Assert.True(hud.GetDefaultTargetingHud().gameObject.activeSelf);
                var aimingHud = hud.GetDefaultAimingHud();
                // The expected timer values and radii below are derived from these two radii and
                // the 2-second duration.
                Assert.Equal(5f, aimingHud.MinRadius);
                Assert.Equal(20f, aimingHud.MaxRadius);
                Assert.Equal(2f, local.Ship.MainWeapon.AimingDuration);

                // Duration 2, curve 0.5, coefficient 2: half the timer a second.
                EmptyTimer(system);
                GameRun.Steps(30);
                Assert.Equal(0.5f, system.GetAimingTimer(), 4);
                Assert.Equal(system.GetAimingTimer(), aimingHud.AimingTimer);
                // The radius runs linearly from MaxRadius at an empty timer to MinRadius at a full
                // one: 20 − 0.5 × (20 − 5) = 12.5.
                Assert.Equal(12.5f, aimingHud.Radius, 3);
                GameRun.Steps(30);
                Assert.Equal(1f, system.GetAimingTimer(), 4);
                // Five steps past full leave the timer at exactly 1: it is capped.
                GameRun.Steps(5);
                Assert.Equal(1f, system.GetAimingTimer());
                Assert.Equal(5f, aimingHud.Radius);

                // At an AimingSpeedScale of 0.5, the fill is halved: 30 steps reach 0.25 instead
                // of 0.5.
                local.PlayerStatusController.TryApplyStatus("Depressurization", 5f, 1f, 0.5f, enemy);
                Assert.Equal(0.5f, local.AimingSpeedScale);
                EmptyTimer(system);
                GameRun.Steps(30);
                Assert.Equal(0.25f, system.GetAimingTimer(), 4);
            }
        }

        [Fact]
        public void AnAimErrorCostsTheTimerEachFrame()
        {
            using (var run = new GameRun())
            {
                Begun(run, out var local, out _, out var control);
                var system = control.AimingSystem;
                var targeting = control.TargetingController;
                // The test runs the aim itself: the aim direction stays the ship's heading while
                // the camera turns away from it.
                control.enabled = false;
                targeting.SetOwner(local);
                // The timer's gain in one update, as the expected value below assumes; at this
                // rate, 60 updates refill an empty timer, and the 70-update loop covers that.
                var growth = 1f / 60f;

                // Camera angle in degrees with the expected cost rate: nothing up to 3 degrees,
                // 0.25 at 5.5, 0.5 at 8, and 1 from 13 on, so 40 costs no more than 13.
                foreach (var (angle, cost) in new[] { (0f, 0f), (3f, 0f), (5.5f, 0.25f), (8f, 0.5f), (13f, 1f), (40f, 1f) })
                {
                    Turn(0f);
                    for (var i = 0; i < 70; i++)
                    {
                        system.Update();
                    }
                    Assert.Equal(1f, system.GetAimingTimer());
                    Turn(angle);
                    // The ship faces +z and the camera is turned by angle, so the error equals the
                    // turn.
                    Assert.Equal(angle, targeting.AngleError, 3);
                    system.Update();
                    // One update adds growth and subtracts cost × Time.deltaTime, clamped to 0..1;
                    // with cost 0, the sum 1 + 1/60 clamps back to 1.
                    Assert.Equal(Mathf.Clamp01(1f + growth - cost * Time.deltaTime), system.GetAimingTimer(), 4);
                }
            }
        }

        [Fact]
        public void ALongRangeWeaponLocksOnTheFramedTargetAndFiresItsMissilesOnce()
        {
            var events = new List<string>();
            Action<string> heard = events.Add;
            // Attached before the run and removed in finally, so a failed assertion does not leave
            // the handler subscribed.
            TutorialDesigner.EventManager.EventTriggered += heard;
            try
            {
                using (var run = new GameRun())
                {
                    Begun(run, out var local, out var enemy, out var control);
                    var hud = local.GetHud();
                    var missiles = local.HardpointSystem.GetHardpointById(1);
                    Assert.Equal(300f, ((ShipTurret)missiles.GetCurrentSubsystem()).WeaponRef.FireRange);
                    // 200 ahead on the camera's axis is inside the missiles' range of 300 and in
                    // front of the camera.
                    enemy.transform.position = new Vector3(0f, 0f, 200f);
                    local.TargetableSearcher.SetTarget(enemy.Ship);
                    // The aiming system follows this type on the next step, not at once.
                    local.Ship.MainWeapon.Turret.SubsystemType = SubSystemType.LONGRANGEWEAPON;

                    GameRun.Steps(1);
                    var system = Assert.IsType<GuidedWeaponAimingSystem>(control.AimingSystem);
                    var framing = hud.GetGuidedWeaponTargetingHud();
                    Assert.True(framing.gameObject.activeSelf);
                    Assert.False(hud.GetDefaultTargetingHud().gameObject.activeSelf);
                    Assert.Same(enemy, framing.CurrentTarget);
                    Assert.Same(framing, local.GetTargetingHud());
                    Assert.True(framing.IsLookingAtTargetRect());
                    Assert.True(hud.GetGuidedWeaponAimingHud().gameObject.activeSelf);
                    Assert.True(hud.LockingTarget);
                    Assert.False(hud.TargetLocked);
                    // The locking loop sound starts once; the later Single check shows it is not
                    // restarted while the lock holds.
                    Assert.Single(MasterAudio.Played, s => s == "targeting_loop");

                    GameRun.Steps(29);
                    Assert.Equal(0.5f, system.GetAimingTimer(), 4);
                    // 58 steps in, the timer is just short of full: no lock, no shot and no
                    // TargetLocked event yet.
                    GameRun.Steps(29);
                    Assert.True(hud.LockingTarget);
                    Assert.Equal(0, missiles.ShotCount);
                    Assert.Empty(events);

                    // Within these two steps the timer fills, locking ends, the loop sound stops,
                    // TargetLocked is raised once and the missiles fire.
                    GameRun.Steps(2);
                    Assert.Equal(1f, system.GetAimingTimer());
                    Assert.True(hud.TargetLocked);
                    Assert.False(hud.LockingTarget);
                    Assert.Contains("targeting_loop", MasterAudio.Stopped);
                    Assert.Equal(new[] { "TargetLocked" }, events);
                    // Locked with the missiles ready and the target within their 300: one shot.
                    Assert.Equal(1, missiles.ShotCount);

                    // Thirty more locked steps fire nothing and raise no second event, since the
                    // missiles are not ready again.
                    GameRun.Steps(30);
                    Assert.True(hud.TargetLocked);
                    Assert.Equal(1, missiles.ShotCount);
                    Assert.Single(events);
                    Assert.Single(MasterAudio.Played, s => s == "targeting_loop");

                    // Ready again, but the target is out of the missiles' range.
                    missiles.GetCurrentSubsystem().Ready = true;
                    // 400 is beyond the missiles' 300, so ten steps with the missiles ready and
                    // the lock held fire nothing.
                    enemy.transform.position = new Vector3(0f, 0f, 400f);
                    GameRun.Steps(10);
                    Assert.True(hud.TargetLocked);
                    Assert.Equal(1, missiles.ShotCount);
                    // Back within range at 250, the ready missiles fire on the next step.
                    enemy.transform.position = new Vector3(0f, 0f, 250f);
                    GameRun.Steps(1);
                    Assert.Equal(2, missiles.ShotCount);

                    // A main weapon that is not long-range drops the lock.
                    local.Ship.MainWeapon.Turret.SubsystemType = SubSystemType.WEAPON;
                    GameRun.Steps(1);
                    Assert.IsType<DefaultAimingSystem>(control.AimingSystem);
                    Assert.False(hud.TargetLocked);
                    // Restored and stepped once, so the guided system is active again before the
                    // look-away check.
                    local.Ship.MainWeapon.Turret.SubsystemType = SubSystemType.LONGRANGEWEAPON;
                    GameRun.Steps(1);

                    // Looking away drops the lock.
                    Turn(90f);
                    // A 90-degree yaw puts the target outside the framing rect; one step then
                    // resets the timer and drops the lock and the guided aiming HUD.
                    GameRun.Steps(1);
                    Assert.False(framing.IsLookingAtTargetRect());
                    Assert.Equal(0f, system.GetAimingTimer());
                    Assert.False(hud.TargetLocked);
                    Assert.False(hud.LockingTarget);
                    Assert.False(hud.GetGuidedWeaponAimingHud().gameObject.activeSelf);
                }
            }
            finally
            {
                TutorialDesigner.EventManager.EventTriggered -= heard;
            }
        }

        [Fact]
        public void AWeaponReadFromTheDefinitionsKeepsItsAmmoSize()
        {
            // Only an id and _ammoSize are given; the weapon must be found under that id with
            // AmmoSize 6, cast so that both sides are int.
            var definitions = JsonConvert.DeserializeObject<Definitions>("{\"WeaponDefs\": [{\"_id\": \"w\", \"_ammoSize\": 6}]}");
            Assert.Equal(6, (int)definitions.WeaponDefDict["w"].AmmoSize);
        }

        [Fact]
        public void TheLeadPointIsWhereTheShotMeetsTheMovingTargetAndBotsDrawNoLines()
        {
            using (var run = new GameRun())
            {
                Begun(run, out var local, out var enemy, out var control);
                enemy.transform.position = new Vector3(0f, 0f, 300f);
                enemy.GetComponent<Rigidbody>().velocity = new Vector3(10f, 0f, 0f);

                var helper = new AimingHelper();
                helper.Initialize(local);
                helper.SetTarget(enemy);
                helper.SetProjectileSpeed(100f);
                // Shooter at the origin, shot speed 100: the hit time t solves (100t)² = (10t)² +
                // 300², so t² = 90000 / 9900 and t ≈ 3.015, giving x = 10t ≈ 30.15 with y 0 and z
                // 300.
                var hit = helper.PredictHitPoint();
                Assert.Equal(30.15f, hit.x, 2);
                Assert.Equal(0f, hit.y, 4);
                Assert.Equal(300f, hit.z, 4);

                // The camera following the target: the main weapon's shells fly at 100, and the
                // impact mark is drawn across the lead point.
                Assert.Equal(100f, local.Ship.MainWeapon.GetProjectileSpeed());
                // With tracking on and the target set, the control's own helper must reach the
                // same lead point within two steps, using the main weapon's shell speed of 100.
                control.IsTrackingTarget = true;
                local.TargetableSearcher.SetTarget(enemy.Ship);
                GameRun.Steps(2);
                Near(hit, control.AimingHelper.PredictHitPoint());
                var impact = GameRun.Field<LineRenderer>(control.AimingHelper, "_impactPoint");
                Assert.Equal(2, impact.positionCount);
                Near(hit, (impact.GetPosition(0) + impact.GetPosition(1)) / 2f);
                // The impact mark is a two-point line centred on the lead point and 10 long.
                Assert.Equal(10f, (impact.GetPosition(1) - impact.GetPosition(0)).magnitude, 3);

                // A bot's helper makes no lines, and showing or updating it touches none.
                var lines = Object.FindObjectsOfType<LineRenderer>(true).Length;
                // The count above includes inactive objects, so even a hidden LineRenderer made by
                // this bot's helper would change it.
                var botHelper = new AimingHelper();
                botHelper.Initialize(enemy);
                botHelper.SetTarget(local);
                botHelper.SetActive(true);
                botHelper.Update();
                Assert.Equal(lines, Object.FindObjectsOfType<LineRenderer>(true).Length);
                Assert.Null(GameRun.Field<LineRenderer>(botHelper, "_impactPoint"));
            }
        }

        [Fact]
        public void TheAimPointLiesAheadAtTheTargetsDistanceAndABotsAtRandom()
        {
            using (var run = new GameRun())
            {
                Begun(run, out var local, out var enemy, out var control);
                var targeting = control.TargetingController;
                // Moving the camera 50 back from the ship shows that the target point is reckoned
                // from the camera.
                CameraControl.Instance.transform.position = new Vector3(0f, 0f, -50f);
                GameRun.Steps(1);
                // Without a target and with nothing hit, 500 ahead of the camera.
                Near(new Vector3(0f, 0f, 450f), targeting.GetTargetPoint());
                Near(Vector3.forward, targeting.GetDirection(), 4);
                // Aiming straight ahead maps to the viewport's centre, 0.5 on each axis.
                var viewport = targeting.AimingDirectionToViewportPoint();
                Assert.Equal(0.5f, viewport.x, 4);
                Assert.Equal(0.5f, viewport.y, 4);

                // With one, as far ahead as the target's hull is from the camera.
                enemy.transform.position = new Vector3(30f, 0f, 250f);
                local.TargetableSearcher.SetTarget(enemy.Ship);
                GameRun.Steps(1);
                // The camera at (0, 0, −50) and the enemy at (30, 0, 250) are (30, 0, 300) apart,
                // about 301.5.
                var distance = new Vector3(30f, 0f, 300f).magnitude;
                Assert.Equal(distance, targeting.CalculateFocalDistance(CameraControl.Instance), 3);
                // The point lies on the camera's forward axis at that distance: z ≈ −50 + 301.5 =
                // 251.5 and x = 0, not the enemy's 30.
                Assert.Equal(-50f + distance, targeting.GetTargetPoint().z, 3);
                Assert.Equal(0f, targeting.GetTargetPoint().x, 4);

                // A bot aims at a random point 500 away.
                var botAim = new PlayerTargetingController();
                botAim.SetOwner(enemy);
                // Two calls give different points, each 500 from the bot, so a new random point is
                // drawn on every call.
                var first = botAim.GetTargetPoint();
                var second = botAim.GetTargetPoint();
                Assert.Equal(500f, (first - enemy.transform.position).magnitude, 2);
                Assert.Equal(500f, (second - enemy.transform.position).magnitude, 2);
                Assert.NotEqual(first, second);
                Assert.Equal(1f, botAim.GetDirection().magnitude, 4);
            }
        }
    }
}
