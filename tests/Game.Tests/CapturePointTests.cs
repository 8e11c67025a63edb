using System.Linq;
using PlanetCommanderPlugin.DataTypes;
using Submarines;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    public class CapturePointTests
    {
        private const float Tolerance = 0.001f;

        /// <summary>
        /// A ship of that player id; only the local human's view is this client's own.
        /// </summary>
        private static PlayerController Ship(int id, int team, bool mine)
        {
            var go = new GameObject("Ship" + id);
            var view = go.AddComponent<PhotonView>();
            view.ownerId = id;
            view.isMine = mine;
            go.AddComponent<Fireable>().Health = 100;
            var player = go.AddComponent<PlayerController>();
            player.Ship = go.AddComponent<ShipBase>();
            player.FinishInitialization(team, 0);
            return player;
        }

        /// <summary>
        /// From the start through the map screen's play button into the battle, where the match
        /// has begun: the local player and the bots on their ships, the points switched on.
        /// </summary>
        private static void Battle(GameRun run)
        {
            run.ToHangar();
            Assert.True(GameRun.Tap(Object.FindObjectOfType<UiMainScreenController>(), "_battleButton"));
            Assert.True(GameRun.Tap(Assert.IsType<MapScreen>(GameRun.Top), "_playButton"));
            Assert.True(Object.FindObjectOfType<CtpGameMode>().MatchIsStarted);
            Assert.Equal(3, CapturePointsController.CapturePoints.Count);
            Assert.All(CapturePointsController.CapturePoints, point => Assert.True(point.gameObject.activeInHierarchy));
        }

        private static int Id(PlayerController player)
        {
            return player.photonView.ownerId;
        }

        private static void Seconds(float seconds)
        {
            GameRun.Steps(Mathf.RoundToInt(seconds * 30));
        }

        /// <summary>
        /// A lone point outside the scene, for the rules; no frames run, the test advances it.
        /// </summary>
        private static CapturePointLogic Logic(PlayerInfoContainer players)
        {
            var logic = new CapturePointLogic();
            logic.SetPlayerInfoContainer(players);
            logic.SetCaptureParameters(new CapturePointParameters { CaptureSpeed = 10, ReleaseSpeed = 5, RecaptureSpeed = 20 });
            return logic;
        }

        private static void Run(CapturePointLogic logic, float seconds)
        {
            for (var i = 0; i < Mathf.RoundToInt(seconds * 30); i++)
            {
                logic.Update(1f / 30f);
            }
        }

        private static PlayerInfoContainer Players()
        {
            var players = new PlayerInfoContainer();
            players.AddPlayer(1, 0, 1f);
            players.AddPlayer(2, 0, 1f);
            players.AddPlayer(3, 0, 1f);
            players.AddPlayer(4, 1, 1f);
            return players;
        }

        [Fact]
        public void CapturePointsCaptureScaleConflictReleaseAndRecapture()
        {
            using (var run = new GameRun())
            {
                Battle(run);
                var first = CapturePointsController.CapturePoints[0];
                var second = CapturePointsController.CapturePoints[1];
                var third = CapturePointsController.CapturePoints[2];
                Assert.All(CapturePointsController.CapturePoints, point => Assert.Equal(-1, point.OwnerTeam));

                // The local player and two bots of team 0, a bot of team 1.
                var local = PlayerController.GlobalPlayer;
                Assert.Equal(0, local.GetTeam());
                Assert.True(local.IsMyPlayer);
                Assert.Same(local, PlayerController.FindPlayerController(Id(local)));
                var allies = PlayerController.PlayerList.Where(p => p != local && p.GetTeam() == 0).Take(2).ToArray();
                var enemy = PlayerController.PlayerList.First(p => p.GetTeam() == 1);
                Assert.All(allies, ally => Assert.False(ally.IsMyPlayer));

                // One player on a neutral point: 10 % a second.
                first.Logic.AddPlayer(Id(local));
                Seconds(1);
                Assert.Equal(0.1f, first.Logic.CaptureProgress, Tolerance);
                Assert.Equal(0, first.Logic.CapturingTeam);
                Assert.Equal(-1, first.OwnerTeam);

                // Full after 10 s (the float sum of 300 steps falls just short, so one more
                // frame): team 0 owns it and the local living player is credited once.
                Seconds(9);
                GameRun.Steps(1);
                Assert.Equal(1f, first.Logic.CaptureProgress);
                Assert.Equal(0, first.OwnerTeam);
                Assert.Equal(1, local.CpQuestCount);
                Seconds(2);
                Assert.Equal(1, local.CpQuestCount);

                // Three allies together: 1 + 0.5 + 0.5 = 2.0 times the speed.
                second.Logic.AddPlayer(Id(local));
                second.Logic.AddPlayer(Id(allies[0]));
                second.Logic.AddPlayer(Id(allies[1]));
                Seconds(1);
                Assert.Equal(0.2f, second.Logic.CaptureProgress, Tolerance);

                // An enemy joins: conflict, nothing moves.
                second.Logic.AddPlayer(Id(enemy));
                Assert.True(second.Logic.IsConflicting);
                Seconds(1);
                Assert.Equal(0.2f, second.Logic.CaptureProgress, Tolerance);
                Assert.True(second.Logic.IsConflicting);

                // An empty neutral point at half loses 5 % a second.
                third.Logic.SetProgress(-1, 0, 0.5f);
                Seconds(1);
                Assert.Equal(0.45f, third.Logic.CaptureProgress, Tolerance);
                Assert.Equal(-1, third.OwnerTeam);

                // The enemy alone on team 0's point runs it down at 20 % a second, turns it
                // neutral, then captures it; a bot is not credited.
                foreach (var id in second.Logic.GetPlayerIds())
                {
                    second.Logic.RemovePlayer(id);
                }
                first.Logic.RemovePlayer(Id(local));
                first.Logic.AddPlayer(Id(enemy));
                Seconds(1);
                Assert.Equal(0.8f, first.Logic.CaptureProgress, Tolerance);
                Assert.Equal(0, first.OwnerTeam);
                Assert.Equal(1, first.Logic.CapturingTeam);
                Seconds(4);
                GameRun.Steps(2);
                Assert.Equal(-1, first.OwnerTeam);
                Assert.True(first.Logic.CaptureProgress < 0.01f);
                Seconds(11);
                Assert.Equal(1, first.OwnerTeam);
                Assert.Equal(1f, first.Logic.CaptureProgress);
                Assert.Equal(0, enemy.CpQuestCount);
                Assert.Equal(1, local.CpQuestCount);
            }
        }

        [Fact]
        public void RemovingAnAbsentIdCountsItsTeamDown()
        {
            using (var run = new GameRun())
            {
                Battle(run);
                var point = CapturePointsController.CapturePoints[0];
                var local = PlayerController.GlobalPlayer;
                var ally = PlayerController.PlayerList.First(p => p != local && p.GetTeam() == 0);
                point.Logic.AddPlayer(Id(local));
                Seconds(3);
                Assert.Equal(0.3f, point.Logic.CaptureProgress, Tolerance);

                // The ally was never on the point, yet team 0's count drops to 0: with the local
                // player still there the point counts as empty and neutral, and decays.
                point.Logic.RemovePlayer(Id(ally));
                Assert.Equal(new[] { Id(local) }, point.Logic.GetPlayerIds());
                Seconds(1);
                Assert.Equal(0.25f, point.Logic.CaptureProgress, Tolerance);
                Assert.Equal(-1, point.OwnerTeam);
            }
        }

        [Fact]
        public void RuleAnEmptyNeutralPointDecaysToZeroAndStays()
        {
            var logic = Logic(Players());
            logic.SetProgress(-1, 0, 0.1f);
            Run(logic, 1);
            Assert.Equal(0.05f, logic.CaptureProgress, Tolerance);
            Run(logic, 2);
            Assert.Equal(0f, logic.CaptureProgress);
            Assert.Equal(-1, logic.OwnerTeam);
            Assert.Equal(0, logic.CapturingTeam);
        }

        [Fact]
        public void RuleAnEmptyOwnedPointRefillsTowardItsOwner()
        {
            var logic = Logic(Players());
            // Team 1 had run it down to 0.4, then left.
            logic.SetProgress(0, 1, 0.4f);
            Run(logic, 1);
            Assert.Equal(0.5f, logic.CaptureProgress, Tolerance);
            Assert.Equal(0, logic.CapturingTeam);
            Run(logic, 6);
            Assert.Equal(1f, logic.CaptureProgress);
            Assert.Equal(0, logic.OwnerTeam);
            Assert.False(logic.IsConflicting);
        }

        [Fact]
        public void RuleAnotherTeamWipesAnUnfinishedCapture()
        {
            var logic = Logic(Players());
            logic.AddPlayer(1);
            Run(logic, 5);
            Assert.Equal(0.5f, logic.CaptureProgress, Tolerance);
            logic.RemovePlayer(1);
            logic.AddPlayer(4);
            Assert.Equal(0f, logic.CaptureProgress);
            Assert.Equal(1, logic.CapturingTeam);
            Assert.Equal(-1, logic.OwnerTeam);
            Run(logic, 1);
            Assert.Equal(0.1f, logic.CaptureProgress, Tolerance);

            // An owned point that is refilling is wiped too and turns neutral at once.
            logic = Logic(Players());
            logic.SetProgress(1, 1, 0.6f);
            logic.AddPlayer(1);
            Assert.Equal(0f, logic.CaptureProgress);
            Assert.Equal(-1, logic.OwnerTeam);
            Assert.Equal(0, logic.CapturingTeam);
        }

        [Fact]
        public void RuleAFullEnemyPointIsRunDownThenCaptured()
        {
            using (new GameRun())
            {
                var local = Ship(1, 0, true);
                Ship(2, 0, false);
                var logic = Logic(Players());
                logic.SetProgress(1, 1, 1f);
                logic.AddPlayer(1);
                logic.AddPlayer(2);
                Assert.Equal(1f, logic.CaptureProgress);
                Assert.Equal(0, logic.CapturingTeam);

                // Two allies: scale 1.5, so 30 % a second down.
                Run(logic, 1);
                Assert.Equal(0.7f, logic.CaptureProgress, Tolerance);
                Assert.Equal(1, logic.OwnerTeam);
                Run(logic, 2.4f);
                Assert.Equal(-1, logic.OwnerTeam);
                Run(logic, 7);
                Assert.Equal(0, logic.OwnerTeam);
                Assert.Equal(1, local.CpQuestCount);

                // A dead local player on the point is not credited.
                local.Ship.Fireable.Health = 0;
                logic.SetProgress(1, 1, 1f);
                Run(logic, 3.4f);
                Run(logic, 7);
                Assert.Equal(0, logic.OwnerTeam);
                Assert.Equal(1, local.CpQuestCount);

                // An enemy comes onto team 1's full point and team 1 follows before a frame: the
                // point stays team 1's.
                Ship(4, 1, false);
                logic = Logic(Players());
                logic.SetProgress(1, 1, 1f);
                logic.AddPlayer(1);
                logic.AddPlayer(4);
                Run(logic, 1);
                Assert.Equal(1, logic.OwnerTeam);
                Assert.Equal(1f, logic.CaptureProgress);
            }
        }

        [Fact]
        public void RuleBothTeamsOnThePointStopIt()
        {
            var logic = Logic(Players());
            logic.AddPlayer(1);
            Run(logic, 3);
            logic.AddPlayer(4);
            Assert.True(logic.IsConflicting);
            Run(logic, 2);
            Assert.Equal(0.3f, logic.CaptureProgress, Tolerance);
            Assert.Equal(0, logic.CapturingTeam);

            // The enemy leaves: the capture goes on where it stood.
            logic.RemovePlayer(4);
            Assert.False(logic.IsConflicting);
            Run(logic, 1);
            Assert.Equal(0.4f, logic.CaptureProgress, Tolerance);
        }

        [Fact]
        public void RuleOnlyTheFirstPlayerOnThePointCountsInFull()
        {
            var players = Players();
            players.AddPlayer(5, 0, 2f);
            var logic = Logic(players);
            logic.AddPlayer(1);
            logic.AddPlayer(5);
            // 1 + 0.5 * 2 = 2.0
            Run(logic, 1);
            Assert.Equal(0.2f, logic.CaptureProgress, Tolerance);

            // Reversed, the faster one counts in full: 2 + 0.5 * 1 = 2.5.
            logic = Logic(players);
            logic.AddPlayer(5);
            logic.AddPlayer(1);
            Run(logic, 1);
            Assert.Equal(0.25f, logic.CaptureProgress, Tolerance);

            // After the first leaves, the next one moves up to full weight.
            logic.RemovePlayer(5);
            Run(logic, 1);
            Assert.Equal(0.35f, logic.CaptureProgress, Tolerance);
        }
    }
}
