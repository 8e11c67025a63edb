/*
 * Plays a match from the hangar to the battle map, then works on its ships directly. The tests hit
 * ships with TakeHit, write Fireable.Health, move ships by setting positions and step the engine
 * loop a fixed number of frames. They check the health bar fills and the distance text and colour.
 * They also check how the bar fades and stacks by distance, the events the bar raises, status
 * effects with their bar and HUD icons, and status icons carried to a remote copy through a Photon
 * stream. Helpers pick the local player, the first enemy bot or the first ally bot, and read the
 * bar's non-public fields by name. Seconds counts 30 frames per second.
 */
using System;
using System.IO;
using System.Linq;
using DarkTonic.MasterAudio;
using Submarines;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;
using StatusType = Submarines.PlayerStatusController.StatusType;

namespace Game.Tests
{
    public class HealthStatusTests
    {
        /// <summary>
        /// From the start through the map screen's play button until the match has begun and the
        /// ships' bars are built.
        /// </summary>
        private static void Begin(GameRun run)
        {
            // ToHangar clears the start-up pop-ups, so the battle button can take a tap. A refused
            // tap fails the test here.
            run.ToHangar();
            Assert.True(GameRun.Tap(Object.FindObjectOfType<UiMainScreenController>(), "_battleButton"));
            // The play button's onClick is invoked directly, not tapped, so only the five frames
            // below pass before the match is checked. Tap would step 60 frames.
            GameRun.At(GameRun.Top, "_playButton").GetComponent<Button>().onClick.Invoke();
            GameRun.Steps(5);
            Assert.True(Object.FindObjectOfType<CtpGameMode>().MatchIsStarted);
            // Every player's bar must be initialized before a test reads it.
            Assert.All(PlayerController.PlayerList, p => Assert.True(Bar(p).IsInitialized));
        }

        private static PlayerController Local => PlayerController.GlobalPlayer;

        /// <summary>
        /// An enemy is the first bot on team 1 and an ally is the first bot on team 0. First throws
        /// if the match has no such bot.
        /// </summary>
        private static PlayerController Enemy => PlayerController.PlayerList.First(p => p.IsBot() && p.GetTeam() == 1);

        private static PlayerController AllyBot => PlayerController.PlayerList.First(p => p.IsBot() && p.GetTeam() == 0);

        private static HealthBar Bar(PlayerController player) => player.Ship.GetComponent<HealthBar>();

        /// <summary>
        /// GameRun.Field returns null if the bar has no field with this name or its value is not a
        /// T.
        /// </summary>
        private static T Part<T>(PlayerController player, string field) where T : class => GameRun.Field<T>(Bar(player), field);

        private static float Alpha(PlayerController player) => Bar(player).HealthbarInstance.GetComponent<CanvasGroup>().alpha;

        private static bool BarIcon(PlayerController player, StatusType status) =>
            Bar(player).HealthbarInstance.transform.Find("Panel/StatusIcons/" + status).gameObject.activeSelf;

        private static bool HudIcon(StatusType status) =>
            Object.FindObjectOfType<UIPlayerShipHud>().transform.Find(status.ToString()).gameObject.activeSelf;

        /// <summary>
        /// Puts the ship that far ahead of the local one and lets the bars catch up (a bot's bar
        /// refreshes on its behaviour's frames).
        /// </summary>
        private static void PlaceAt(PlayerController player, float distance)
        {
            player.transform.position = Local.transform.position + new Vector3(0, 0, distance);
            // Sixty frames let every bar catch up, since a bot's bar refreshes only on its
            // behaviour's frames.
            GameRun.Steps(60);
        }

        private static void Hit(PlayerController target, PlayerController by, float damage, string status = null, float duration = 0f, float chance = 0f, float value = 0f)
        {
            target.TakeHit(new DamageBase(damage, by), status, duration, chance, value);
        }

        private static void Seconds(float seconds)
        {
            // Frames are counted at 30 per second and rounded. For example, 1.1 seconds is 33
            // frames and 1.5 seconds is 45.
            GameRun.Steps(Mathf.RoundToInt(seconds * 30));
        }

        [Fact]
        public void HealthBarsShowHealthDistanceAndSight()
        {
            using (var run = new GameRun())
            {
                Begin(run);
                var enemy = Enemy;
                var ally = AllyBot;
                var fill = Part<Image>(Local, "healthVolume");
                var delta = Part<Image>(Local, "backGround");
                Assert.Equal(1f, fill.fillAmount);

                // 749 of 1000: the fill drops at once, the delta trails a third of the bar a second.
                Hit(Local, enemy, 251);
                GameRun.Steps(1);
                Assert.Equal(749, Local.GetHealth());
                Assert.Equal(0.749f, fill.fillAmount, 3);
                // A third of the bar per second at 30 frames per second is 1/90 per frame. After
                // one frame the delta therefore reads 1 − 1/90 ≈ 0.989.
                Assert.Equal(1f - 1f / 90, delta.fillAmount, 3);
                GameRun.Steps(14);
                // After 15 frames in all, the delta reads 1 − 15/90 ≈ 0.833.
                Assert.Equal(1f - 15f / 90, delta.fillAmount, 3);
                GameRun.Steps(15);
                // After 30 frames the trail would be at 1 − 30/90 ≈ 0.667, but it stops at the
                // fill of 0.749. It reaches that point after about 22.6 frames.
                Assert.Equal(0.749f, delta.fillAmount, 3);

                // The distance reads doubled; beyond twice the main weapon range (500) it is yellow.
                Assert.Equal(500, Local.Ship.MainWeaponRange);
                PlaceAt(enemy, 1172.5f);
                // 1172.5 doubled is 2345 m, so the text reads 2.3 km. Both text fields show the
                // same value.
                Assert.Equal("2.3 km", Part<Text>(enemy, "distanceInfo").text);
                Assert.Equal("2.3 km", Part<Text>(enemy, "distanceInfo2").text);
                Assert.Equal(Color.yellow, Part<Text>(enemy, "distanceInfo").color);
                PlaceAt(enemy, 300);
                Assert.Equal("600 m", Part<Text>(enemy, "distanceInfo").text);
                Assert.Equal(Color.white, Part<Text>(enemy, "distanceInfo2").color);

                // An enemy's bar stays hidden until it is seen; showing it plays the spotted sound once.
                Assert.Equal(0f, Alpha(enemy));
                Assert.DoesNotContain("enemy_spotted", MasterAudio.Played);
                Bar(enemy).SetVisible(true);
                // Showing the bar a second time while it is already visible plays no second sound.
                Bar(enemy).SetVisible(true);
                Assert.Single(MasterAudio.Played, "enemy_spotted");
                PlaceAt(enemy, 0);
                // The alpha falls with the real distance. The asserted points fit 1 −
                // distance/3750, held at no less than 0.2: 1500 gives 0.6, 3000 gives 0.2, and
                // 5000 stays at 0.2.
                Assert.Equal(1f, Alpha(enemy), 3);
                PlaceAt(enemy, 1500);
                Assert.Equal(0.6f, Alpha(enemy), 3);
                PlaceAt(enemy, 3000);
                Assert.Equal(0.2f, Alpha(enemy), 3);
                PlaceAt(enemy, 5000);
                Assert.Equal(0.2f, Alpha(enemy), 3);
                Bar(enemy).SetVisible(false);
                GameRun.Steps(60);
                // Once the bar is hidden again, its alpha returns to 0.
                Assert.Equal(0f, Alpha(enemy));

                // Allies are always shown, with no sound; the local ship's own bar stays transparent.
                Assert.Equal(1f, Alpha(ally), 3);
                Assert.Equal(0f, Alpha(Local));
                Assert.Single(MasterAudio.Played, "enemy_spotted");

                // A status without an icon on the bar.
                Assert.Contains("No icon with name Panel/StatusIcons/Random", GameRun.Logged(() => Bar(ally).SetPlayerStatusActive(StatusType.Random, true)));
            }
        }

        [Fact]
        public void BarsResumeOnceComeBackAfterADeathAndTheNearerDrawsOnTop()
        {
            using (var run = new GameRun())
            {
                Begin(run);
                // Suspended, then disabled and enabled: the delta still trails a third of the bar a second.
                Bar(Local).Suspend();
                Bar(Local).enabled = false;
                Bar(Local).enabled = true;
                Hit(Local, Enemy, 251);
                GameRun.Steps(1);
                Assert.Equal(1f - 1f / 90, Part<Image>(Local, "backGround").fillAmount, 3);

                // An ally back from its death at the same range shows its close layout again.
                var ally = AllyBot;
                var full = ally.Ship.Fireable.Health;
                ally.Ship.Fireable.Health = 0;
                GameRun.Steps(10);
                // At zero health the ally's close layout object is hidden, and restoring its
                // health shows it again. The ally's distance is unchanged throughout.
                Assert.False(Part<GameObject>(ally, "_close").activeSelf);
                ally.Ship.Fireable.Health = full;
                GameRun.Steps(10);
                Assert.True(Part<GameObject>(ally, "_close").activeSelf);

                // The nearer of two bars is the later sibling.
                PlaceAt(ally, 100);
                PlaceAt(Enemy, 2000);
                // Later siblings draw over earlier ones. At 100 the ally is nearer than the enemy
                // at 2000 and comes later; moved out to 3000, it comes earlier.
                Assert.True(Sibling(ally) > Sibling(Enemy));
                PlaceAt(ally, 3000);
                Assert.True(Sibling(ally) < Sibling(Enemy));
            }
        }

        /// <summary>
        /// This is the bar instance's position among its siblings under the same parent.
        /// </summary>
        private static int Sibling(PlayerController player) => Bar(player).HealthbarInstance.GetSiblingIndex();

        [Fact]
        public void TheEventHandlerReportsDropsRestoringAndDeathOnce()
        {
            using (var run = new GameRun())
            {
                Begin(run);
                var bot = Enemy;
                var handler = bot.Ship.GetComponent<HealthBarEventHandler>();
                var full = bot.GetHealth();
                int decrease = 0, increase = 0, change = 0, restored = 0, death = 0;
                // Each event has its own counter, so a single step can be checked for exactly
                // which events it raised. OnHalthChange is used under its existing name.
                handler.OnHealthDecrease.AddListener(() => decrease++);
                handler.OnHealthIncrease.AddListener(() => increase++);
                handler.OnHalthChange.AddListener(() => change++);
                handler.OnHealthRestored.AddListener(() => restored++);
                handler.OnDeath.AddListener(() => death++);
                GameRun.Steps(5);
                // Frames without any health change raise none of the events.
                Assert.Equal(0, decrease + increase + change + restored + death);

                Hit(bot, Local, 100);
                GameRun.Steps(1);
                // Each hit raises one decrease and one change.
                Assert.Equal((1, 1), (decrease, change));
                Hit(bot, Local, 100);
                GameRun.Steps(1);
                Assert.Equal((2, 2), (decrease, change));

                // Back to full after hits: the rise, then the restoring once.
                bot.Ship.Fireable.Health = full;
                // Setting health straight back to full raises one increase and a third change
                // within a frame. The restoring event is not yet raised.
                GameRun.Steps(1);
                Assert.Equal((1, 3, 0), (increase, change, restored));
                GameRun.Steps(5);
                // OnHealthRestored follows within the next five frames, and only once.
                Assert.Equal((1, 3, 1), (increase, change, restored));

                Hit(bot, Local, full);
                GameRun.Steps(10);
                // A hit for the full health raises OnDeath once over ten frames, and the fill ends
                // at 0.
                Assert.Equal(1, death);
                Assert.Equal(0f, Part<Image>(bot, "healthVolume").fillAmount);
            }
        }

        /// <summary>
        /// The text shows twice the real distance. Metres are rounded, so 499.9 reads 1000 m.
        /// Kilometres are cut to one decimal, so 12345 gives 24690 m, which reads 24.6 km and not
        /// 24.7. Both the switch to kilometres and the yellow colour set in between 499.9 and
        /// 500.2.
        /// </summary>
        [Theory]
        [InlineData(1172.5f, "2.3 km", true)]
        [InlineData(300f, "600 m", false)]
        [InlineData(499.9f, "1000 m", false)]
        [InlineData(500.2f, "1.0 km", true)]
        [InlineData(12345f, "24.6 km", true)]
        public void TheDistanceTextIsDoubledAndYellowBeyondTwiceTheRange(float distance, string text, bool yellow)
        {
            using (var run = new GameRun())
            {
                Begin(run);
                PlaceAt(Enemy, distance);
                Assert.Equal(text, Part<Text>(Enemy, "distanceInfo").text);
                Assert.Equal(yellow ? Color.yellow : Color.white, Part<Text>(Enemy, "distanceInfo").color);
                // An ally's distance is never coloured.
                PlaceAt(AllyBot, distance);
                Assert.Equal(text, Part<Text>(AllyBot, "distanceInfo").text);
                // An ally gets the same text as an enemy at the same distance but always stays
                // white.
                Assert.Equal(Color.white, Part<Text>(AllyBot, "distanceInfo").color);
            }
        }

        [Theory]
        [InlineData(0f, 1f)]
        [InlineData(750f, 0.8f)]
        [InlineData(1500f, 0.6f)]
        [InlineData(3000f, 0.2f)]
        [InlineData(9000f, 0.2f)]
        public void TheBarFadesWithTheRealDistance(float distance, float alpha)
        {
            using (var run = new GameRun())
            {
                // The rows follow 1 − distance/3750, held at no less than 0.2. For example, 750
                // gives 0.8. DistanceToCamera holds the real, undoubled distance.
                Begin(run);
                PlaceAt(AllyBot, distance);
                Assert.Equal(alpha, Alpha(AllyBot), 3);
                Assert.Equal(distance, Bar(AllyBot).DistanceToCamera, 1);
            }
        }

        [Fact]
        public void FireBurnsATenthOfTheHealthEachSecondWithItsIcons()
        {
            using (var run = new GameRun())
            {
                Begin(run);
                var status = Local.PlayerStatusController;
                Assert.False(HudIcon(StatusType.Fire));
                Assert.False(BarIcon(Local, StatusType.Fire));

                // The Fire arguments are a 3-second duration, a chance of 1 and a value of 0.1.
                // Both icons show at once, before any frame passes.
                Hit(Local, Enemy, 0, "Fire", 3f, 1f, 0.1f);
                Assert.True(HudIcon(StatusType.Fire));
                Assert.True(BarIcon(Local, StatusType.Fire));
                GameRun.Steps(1);
                Assert.True(status.HasStatus);
                // One frame in, the status is active but no damage has been dealt yet.
                Assert.Equal(1000, Local.GetHealth());
                Seconds(1);
                Assert.Equal(900, Local.GetHealth());
                Seconds(1);
                // Each tick takes a tenth of the current health: 1000 becomes 900, then 900
                // becomes 810.
                Assert.Equal(810, Local.GetHealth());
                Assert.True(status.HasStatus);
                Assert.True(HudIcon(StatusType.Fire));
                // Just past 3 seconds the status has ended, its icons are off and health stays
                // where it was.
                Seconds(1.1f);
                Assert.False(status.HasStatus);
                Assert.False(HudIcon(StatusType.Fire));
                Assert.False(BarIcon(Local, StatusType.Fire));
                var health = Local.GetHealth();
                Seconds(2);
                Assert.Equal(health, Local.GetHealth());
                // A human's own client does not count it; a bot owned here does.
                Assert.Equal(0f, Local.GetTotalDamageTaken());

                var bot = Enemy;
                var full = bot.GetHealth();
                Hit(bot, Local, 0, "Fire", 3f, 1f, 0.1f);
                Assert.True(BarIcon(bot, StatusType.Fire));
                // Only the local player's status shows on the HUD.
                Assert.False(HudIcon(StatusType.Fire));
                Seconds(1.1f);
                // One tick on the enemy bot takes full/10 in integer health, and its total damage
                // taken counts the same amount.
                Assert.Equal(full - full / 10, bot.GetHealth());
                Assert.Equal(full / 10f, bot.GetTotalDamageTaken());
            }
        }

        [Fact]
        public void DepressurizationSlowsAimingAndTurbineMalfunctionStopsTheDrive()
        {
            using (var run = new GameRun())
            {
                Begin(run);
                // Depressurization with value 0.5 lasts 2 seconds, and TurbineMalfunction lasts 3
                // seconds. Both apply at once.
                Hit(Local, Enemy, 0, "Depressurization", 2f, 1f, 0.5f);
                Hit(Local, Enemy, 0, "TurbineMalfunction", 3f, 1f, 1f);
                GameRun.Steps(1);
                // Depressurization sets the aiming speed scale to its value, and
                // TurbineMalfunction disables the Movement component.
                Assert.Equal(0.5f, Local.AimingSpeedScale);
                Assert.False(Local.Movement.enabled);
                Assert.True(HudIcon(StatusType.Depressurization));
                Assert.True(HudIcon(StatusType.TurbineMalfunction));
                Assert.True(BarIcon(Local, StatusType.TurbineMalfunction));
                Seconds(2.1f);
                Assert.Equal(1f, Local.AimingSpeedScale);
                Assert.False(HudIcon(StatusType.Depressurization));
                // At 2.1 seconds the aiming scale is back to 1, while the 3-second malfunction
                // still holds the drive.
                Assert.False(Local.Movement.enabled);
                Seconds(1);
                // At about 3.1 seconds the drive runs again, and no status remains. Neither status
                // touched health.
                Assert.True(Local.Movement.enabled);
                Assert.False(HudIcon(StatusType.TurbineMalfunction));
                Assert.False(BarIcon(Local, StatusType.TurbineMalfunction));
                Assert.False(Local.PlayerStatusController.HasStatus);
                Assert.Equal(1000, Local.GetHealth());
            }
        }

        [Fact]
        public void ARemoteCopyFedByTheStreamShowsTheSameIcons()
        {
            using (var run = new GameRun())
            {
                Begin(run);
                // An ally's ship as another client's copy of the local one.
                var copy = AllyBot;
                // With isMine false, the ally bot acts as another client's copy, so its statuses
                // come only from the stream.
                copy.photonView.isMine = false;
                Hit(Local, Enemy, 0, "Depressurization", 2f, 1f, 0.5f);
                GameRun.Steps(1);
                Feed(Local, copy);
                Assert.True(BarIcon(copy, StatusType.Depressurization));
                Assert.False(BarIcon(copy, StatusType.Fire));
                // The copy gets the icon and a running lifetime, but its aiming scale stays 1.
                Assert.True(copy.PlayerStatusController.IsStatusLifetimeMoreThan(StatusType.Depressurization, 0f));
                // Only the icons come over: the copy's own aiming is untouched.
                Assert.Equal(1f, copy.AimingSpeedScale);
                Seconds(1);
                Feed(Local, copy);
                Assert.True(BarIcon(copy, StatusType.Depressurization));

                // A module ends it early on the owner: the next feed takes the icon off.
                Local.PlayerStatusController.OnStatusModuleUsed(StatusType.Depressurization);
                // The module clears the owner's icon at once, while the copy keeps its icon until
                // the next feed.
                Assert.False(BarIcon(Local, StatusType.Depressurization));
                Assert.True(BarIcon(copy, StatusType.Depressurization));
                Feed(Local, copy);
                Assert.False(BarIcon(copy, StatusType.Depressurization));
                GameRun.Steps(1);
                // After that feed and one more frame, the copy has no status left.
                Assert.False(copy.PlayerStatusController.HasStatus);
            }
        }

        /// <summary>
        /// The owner writes its statuses into a writing stream. Its bytes then go through a new
        /// reading stream into the copy, in the same order as a real send.
        /// </summary>
        private static void Feed(PlayerController from, PlayerController to)
        {
            var stream = new PhotonStream(true, null);
            from.PlayerStatusController.OnPhotonSerializeView(stream, new PhotonMessageInfo());
            to.PlayerStatusController.OnPhotonSerializeView(new PhotonStream(false, stream.ToArray()), new PhotonMessageInfo());
        }

        [Fact]
        public void AnInvulnerableOrDeadShipIgnoresAStatus()
        {
            using (var run = new GameRun())
            {
                Begin(run);
                // A five-second invulnerability blocks the Fire hit, so no icon shows and health
                // stays 1000 over 1.5 seconds. Only the invulnerability icon shows.
                Local.PlayerStatusController.SetInvulStatus(5f);
                Assert.True(Local.IsInvulnerable);
                Hit(Local, Enemy, 0, "Fire", 3f, 1f, 0.1f);
                Assert.False(HudIcon(StatusType.Fire));
                Seconds(1.5f);
                Assert.Equal(1000, Local.GetHealth());
                Assert.True(HudIcon(StatusType.Invulnerability));

                var bot = Enemy;
                bot.Ship.Fireable.Health = 0;
                // At zero health the bot takes no turbine malfunction: no icon, movement stays
                // enabled, and no status is set.
                Hit(bot, Local, 0, "TurbineMalfunction", 3f, 1f, 1f);
                Assert.False(BarIcon(bot, StatusType.TurbineMalfunction));
                Assert.True(bot.Movement.enabled);
                Assert.False(Burning(bot) || bot.PlayerStatusController.HasStatus);
            }
        }

        private static bool Burning(PlayerController player)
        {
            // The status durations array is indexed by the StatusType value, and a positive entry
            // for Fire means the ship is burning.
            return GameRun.Field<float[]>(player.PlayerStatusController, "_statusDurations")[(int)StatusType.Fire] > 0f;
        }

        /// <summary>
        /// Every hit that applies Fire is counted and then cleared, so the next try starts from a
        /// ship that is not burning.
        /// </summary>
        private static int Applied(PlayerController target, float chance, int tries)
        {
            var applied = 0;
            for (var i = 0; i < tries; i++)
            {
                Hit(target, Local, 0, "Fire", 3f, chance, 0.1f);
                if (Burning(target))
                {
                    applied++;
                    target.PlayerStatusController.ClearAllStatuses();
                }
            }
            return applied;
        }

        [Fact]
        public void AStatusPassesByTheHitsChanceAboveTheShipsMinimumTimesItsResistance()
        {
            using (var run = new GameRun())
            {
                Begin(run);
                var bot = Enemy;
                Assert.Equal(0f, bot.Ship.ShipDef.MinStatusChance);
                // With a ship minimum of 0, a chance of 1 applies on all 200 hits and a chance of
                // 0 on none. A chance of 0.3 lands within 250 to 350 of 1000 tries.
                Assert.Equal(200, Applied(bot, 1f, 200));
                Assert.Equal(0, Applied(bot, 0f, 200));
                Assert.InRange(Applied(bot, 0.3f, 1000), 250, 350);

                // The roll must also reach the ship's minimum times its resistance.
                GameRun.Set(bot.Ship.ShipDef, "_minStatusChance", 1f);
                // With the minimum set to 1, a chance of 1 applies on none of 200 hits.
                Assert.Equal(0, Applied(bot, 1f, 200));
                bot.Ship.Stats.FireResistance = 0.5f;
                // Fire resistance 0.5 brings a chance of 1 to about half, while a chance of 0.3
                // still stays near 30%. Resistance 0 lets every hit through again.
                Assert.InRange(Applied(bot, 1f, 1000), 450, 550);
                Assert.InRange(Applied(bot, 0.3f, 1000), 250, 350);
                bot.Ship.Stats.FireResistance = 0f;
                Assert.Equal(200, Applied(bot, 1f, 200));
                // Another status's resistance does not count.
                bot.Ship.Stats.DepressurizationResistance = 0f;
                bot.Ship.Stats.FireResistance = 1f;
                // Fire resistance 1 stops every Fire hit, even with depressurization resistance at
                // 0, because only the resistance for the status itself counts.
                Assert.Equal(0, Applied(bot, 1f, 200));
            }
        }

        [Fact]
        public void AStatusLastsItsDurationAndAnotherHitRenewsIt()
        {
            using (var run = new GameRun())
            {
                Begin(run);
                var bot = Enemy;
                var status = bot.PlayerStatusController;
                Hit(bot, Local, 0, "Depressurization", 2f, 1f, 0.5f);
                Seconds(1.5f);
                // After 1.5 seconds the first hit's lifetime is past 1.4 seconds, and its 0.5
                // aiming scale holds.
                Assert.True(status.IsStatusLifetimeMoreThan(StatusType.Depressurization, 1.4f));
                Assert.Equal(0.5f, bot.AimingSpeedScale);

                // A new hit starts the lifetime and the duration again, with its own scale.
                Hit(bot, Local, 0, "Depressurization", 2f, 1f, 0.25f);
                // The second hit restarts the lifetime at 0 and replaces the scale with 0.25.
                Assert.False(status.IsStatusLifetimeMoreThan(StatusType.Depressurization, 0f));
                Seconds(1.5f);
                // At 1.5 seconds after the renewal, the status still holds, although 3 seconds
                // have passed since the first hit.
                Assert.True(status.HasStatus);
                Assert.Equal(0.25f, bot.AimingSpeedScale);
                Seconds(0.6f);
                // At 2.1 seconds after the renewal, the status has ended and the aiming scale is
                // back to 1.
                Assert.False(status.HasStatus);
                Assert.Equal(1f, bot.AimingSpeedScale);
                Assert.False(status.IsStatusLifetimeMoreThan(StatusType.Depressurization, 0f));

                // A module clears a status before its end.
                Hit(bot, Local, 0, "TurbineMalfunction", 5f, 1f, 1f);
                Assert.False(bot.Movement.enabled);
                // Using the module ends the malfunction before its 5 seconds are up: the drive and
                // the icon are restored at once, and HasStatus clears after one frame.
                status.OnStatusModuleUsed(StatusType.TurbineMalfunction);
                Assert.True(bot.Movement.enabled);
                Assert.False(BarIcon(bot, StatusType.TurbineMalfunction));
                GameRun.Steps(1);
                Assert.False(status.HasStatus);
            }
        }
    }
}
