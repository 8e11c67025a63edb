using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Content.Source.Bots;
using DraviBex.SharedLogic.Defs;
using Submarines;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    public class BotTests
    {
        /// <summary>
        /// From the start through the map screen's play button into the begun match.
        /// </summary>
        private static void Battle(GameRun run)
        {
            run.ToHangar();
            Assert.True(GameRun.Tap(Object.FindObjectOfType<UiMainScreenController>(), "_battleButton"));
            Assert.True(GameRun.Tap(Assert.IsType<MapScreen>(GameRun.Top), "_playButton"));
            Assert.True(Object.FindObjectOfType<CtpGameMode>().MatchIsStarted);
            Assert.Equal(3, CapturePointsController.CapturePoints.Count);
        }

        private static PlayerController Player(string name)
        {
            return PlayerController.PlayerList.Single(p => p.name == name);
        }

        private static BotBehaviour Bot(string name)
        {
            return Player(name).CurrentBotBehaviour;
        }

        /// <summary>
        /// Team 0 on z = -360, team 1 on z = 360, each ship across from one of the other team.
        /// </summary>
        private static void LineUp()
        {
            foreach (var team in new[] { 0, 1 })
            {
                var ships = PlayerController.PlayerList.Where(p => p.GetTeam() == team).ToList();
                for (var i = 0; i < ships.Count; i++)
                {
                    ships[i].transform.position = new Vector3(i * 100 - 200, 0, team == 0 ? -360 : 360);
                }
            }
        }

        private static List<Node> Path(BotBehaviour bot)
        {
            return GameRun.Field<List<Node>>(bot, "_pathNEW");
        }

        private static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(target, args);
        }

        /// <summary>
        /// Steps frames until done, at most the seconds given; the frames it took.
        /// </summary>
        private static int StepUntil(Func<bool> done, float seconds)
        {
            var frames = 0;
            while (!done())
            {
                Assert.True(frames < seconds * 30, "Not within " + seconds + " s");
                GameRun.Steps(1);
                frames++;
            }
            return frames;
        }

        private static BotBehaviourHolder Holder => Resources.Load<BotBehaviourHolder>(nameof(BotBehaviourHolder));

        [Fact]
        public void RolesGoToTheFirstBotAskedAndFollowThePoints()
        {
            using (var run = new GameRun())
            {
                Battle(run);
                LineUp();
                var points = CapturePointsController.CapturePoints;
                for (var i = 0; i < points.Count; i++)
                {
                    points[i].transform.position = new Vector3(i * 300 - 300, 0, 0);
                }
                var bots = PlayerController.PlayerList.Where(p => p.IsBot()).Select(p => p.CurrentBotBehaviour).ToList();
                Assert.Equal(new[] { "Bot 1", "Bot 3", "Bot 5", "Bot 7" }, bots.Where(b => b.Player.GetTeam() == 1).Select(b => b.name));
                Assert.All(bots, b => Assert.Equal(BotMovementType.Base, b.BotMovementType));
                Assert.All(PlayerController.PlayerList, p => Assert.NotNull(p.CurrentBotBehaviour));

                // Each bot has planned a path by the time the first roles are handed out.
                StepUntil(() => bots.All(b => Path(b).Count > 0), 16);
                var kept = Path(Bot("Bot 3")).ToList();
                StepUntil(() => Bot("Bot 1").BotMovementType == BotMovementType.Pusher, 16);
                Assert.InRange((float)GameRun.Field<object>(Bot("Bot 3"), "_aiRoleUpdateTimer"), 0f, 0.001f);
                // Team 1 has bots only: the first asked becomes its pusher, the rest keep Base
                // (BotMovementBehaviourSwitcherBasic.cs:61-67); on team 0 the human counts as one (:43-52).
                Assert.Equal(new[] { "Bot 1" }, bots.Where(b => b.BotMovementType == BotMovementType.Pusher).Select(b => b.name));
                // The change came through the RPC, which reset the path; the same role kept it
                // (BotBehaviour.cs:54-55).
                Assert.Empty(Path(Bot("Bot 1")));
                Assert.Equal(kept, Path(Bot("Bot 3")));

                // Team 1 takes two of the three points; the bot nearest the nearest point (the
                // third) turns Pusher on the next turn, 15 s later, not before (:114-120).
                points[1].Logic.SetProgress(1, 1, 1f);
                points[2].Logic.SetProgress(1, 1, 1f);
                Player("Bot 4").transform.position = new Vector3(250, 0, 0);
                var frames = StepUntil(() => Bot("Bot 4").BotMovementType == BotMovementType.Pusher, 16);
                Assert.InRange(frames, 15 * 30, 15 * 30 + 10);
                // Team 1 holds more points, so its own bots keep their roles (:108-112).
                Assert.Equal(new[] { "Bot 1" }, bots.Where(b => b.Player.GetTeam() == 1 && b.BotMovementType == BotMovementType.Pusher).Select(b => b.name));
                // Over one pusher bot on a team, the bot asked draws another role.
                Assert.InRange(bots.Count(b => b.Player.GetTeam() == 0 && b.BotMovementType == BotMovementType.Pusher), 1, 2);

                // Two pushers on team 1: the first asked draws Base (:69-85).
                Bot("Bot 5").BotMovementType = BotMovementType.Pusher;
                StepUntil(() => Bot("Bot 1").BotMovementType == BotMovementType.Base, 16);
                Assert.Equal(BotMovementType.Base, Bot("Bot 5").BotMovementType);
            }
        }

        [Fact]
        public void TheSwitcherKeepsOnePusherATeamAndPushesWhenBehind()
        {
            using (var run = new GameRun())
            {
                Battle(run);
                LineUp();
                var points = CapturePointsController.CapturePoints;
                for (var i = 0; i < points.Count; i++)
                {
                    points[i].transform.position = new Vector3(i * 300 - 300, 0, 0);
                }
                BotMovementBehaviourSwitcher Switcher() => Holder.GetMovementBehaviourSwitcher();

                // The local player keeps the role it had.
                Assert.Equal(BotMovementType.Base, Switcher().GetMovementType(PlayerController.GlobalPlayer));
                // The human on team 0 counts as its pusher.
                Assert.Equal(BotMovementType.Base, Switcher().GetMovementType(Player("Bot 2")));
                // The first bot asked on team 1 becomes a lasting pusher.
                var first = Switcher();
                Assert.Equal(BotMovementType.Pusher, first.GetMovementType(Player("Bot 3")));
                Bot("Bot 3").BotMovementType = BotMovementType.Pusher;
                Assert.Equal(BotMovementType.Pusher, first.GetMovementType(Player("Bot 3")));
                Assert.Equal(BotMovementType.Base, Switcher().GetMovementType(Player("Bot 5")));
                // Over one pusher bot: a drawn role other than Pusher, even for the lasting one.
                Bot("Bot 5").BotMovementType = BotMovementType.Pusher;
                Assert.Equal(BotMovementType.Base, first.GetMovementType(Player("Bot 3")));
                Assert.Equal(BotMovementType.Base, Switcher().GetMovementType(Player("Bot 7")));

                // The enemy holds more points: the bot nearest the nearest point pushes; a pusher
                // stays one; with equal points the bot keeps its role.
                points[0].Logic.SetProgress(1, 1, 1f);
                Player("Bot 6").transform.position = new Vector3(-280, 0, 0);
                Assert.Equal(BotMovementType.Pusher, Switcher().GetMovementType(Player("Bot 6")));
                Bot("Bot 8").BotMovementType = BotMovementType.Pusher;
                Assert.Equal(BotMovementType.Pusher, Switcher().GetMovementType(Player("Bot 8")));
                points[1].Logic.SetProgress(0, 0, 1f);
                Assert.Equal(BotMovementType.Base, Switcher().GetMovementType(Player("Bot 6")));
            }
        }

        [Fact]
        public void BotsRunOnTheirStepAlongTheShortestOpenPath()
        {
            using (var run = new GameRun())
            {
                Battle(run);
                LineUp();
                foreach (var ship in PlayerController.PlayerList)
                {
                    ship.Ship.Fireable.Health = 1000;
                }
                var bot = Bot("Bot 2");
                var player = bot.Player;
                // Group 0 runs where the fixed step is a multiple of 15.
                for (var i = 0; i < 20; i++)
                {
                    GameRun.Steps(1);
                    Assert.Equal(Mathf.RoundToInt(Time.fixedTime / Time.fixedDeltaTime) % 15 == 0, bot.ShouldUpdate());
                }

                // Across from it is Bot 3, the nearest enemy, 720 ahead; the path closes its first 4
                // nodes (BotBehaviour.cs:161-177).
                bot.ResetPath();
                StepUntil(() => Path(bot).Count > 0, 1);
                Assert.Same(Player("Bot 3").Ship, bot.Target);
                var path = Path(bot);
                var grid = GridBase.instance;
                Assert.Same(grid.FindNodeByPosition(Player("Bot 3").transform.position), path.Last());
                Assert.Equal(36, path.Count);
                Assert.All(path.Take(4), n => Assert.False(n.isPathAccessible));
                Assert.All(path.Skip(4), n => Assert.True(n.isPathAccessible));
                // Aligned with its waypoint, full thrust.
                StepUntil(bot.ShouldUpdate, 1);
                Assert.Equal(1f, player.Movement.ThrusterValue);
                Assert.Equal(0f, player.Movement.StrafeValue);
                Assert.Equal(0f, player.Movement.UpValue);

                // Another search along the same line goes round the nodes this path holds.
                var open = PathfindMaster.FindPath(grid.FindNodeByPosition(new Vector3(-100, 0, -380)), grid.FindNodeByPosition(new Vector3(-100, 0, -260)));
                Assert.Same(path[4], open.Last());
                Assert.Empty(open.Intersect(path.Take(4)));
                Assert.Equal(6, open.Count);
                Assert.Equal(4, open.Count(n => n.x != path[0].x));

                // On its third node it trims the two behind and opens them (:522-541); a new role
                // resets the path and opens the nodes it still held (:181-191).
                var passed = path.Take(4).ToList();
                player.transform.position = passed[2].worldPosition;
                GameRun.Steps(1);
                StepUntil(bot.ShouldUpdate, 1);
                Assert.Same(passed[2], Path(bot)[0]);
                Assert.All(passed.Take(2), n => Assert.True(n.isPathAccessible));
                Assert.All(passed.Skip(2), n => Assert.False(n.isPathAccessible));
                bot.BotMovementType = BotMovementType.Pusher;
                Assert.All(passed, n => Assert.True(n.isPathAccessible));
                bot.BotMovementType = BotMovementType.Base;

                // Above the grid, whose nodes are all below it: it dives; below them, it climbs
                // (:428-437).
                player.transform.position = new Vector3(-100, 100, -360);
                bot.ResetPath();
                StepUntil(() => Path(bot).Count > 0, 1);
                StepUntil(bot.ShouldUpdate, 1);
                Assert.Equal(-1f, player.Movement.UpValue);
                Assert.Equal(1f, player.Movement.ThrusterValue);
                player.transform.position = new Vector3(-100, -200, -360);
                bot.ResetPath();
                StepUntil(() => Path(bot).Count > 0, 1);
                StepUntil(bot.ShouldUpdate, 1);
                Assert.Equal(1f, player.Movement.UpValue);

                // An enemy in range, ahead to the right: it turns in place without thrust (:291-303).
                player.transform.position = new Vector3(-100, 0, -360);
                Player("Bot 3").transform.position = new Vector3(0, 0, -260);
                bot.ResetPath();
                StepUntil(() => bot.TargetInWeaponRange, 1);
                Assert.Equal(1f, player.Movement.StrafeValue);
                Assert.Equal(0f, player.Movement.ThrusterValue);
                Assert.Equal(0f, player.Movement.UpValue);

                // An enemy on its own node: no search (:386-388).
                GameRun.Steps(2);
                Player("Bot 3").transform.position = new Vector3(-95, 0, -355);
                bot.ResetPath();
                var log = GameRun.Logged(() => StepUntil(() => GameRun.Field<object>(bot, "_aiPositionUpdateTimer") is float t && t < 1, 1));
                Assert.Contains("wtf222??", log);
                GameRun.Steps(2);
                Assert.Empty(Path(bot));

                // After no search, or none found walled in by rock, it asks again on its next turn,
                // 15 s on (:224-237, :406-407).
                Player("Bot 3").transform.position = new Vector3(0, 0, -260);
                StepUntil(() => Path(bot).Count > 0, 16);
                var rock = grid.GetNeighbours(grid.FindNodeByPosition(player.transform.position));
                rock.ForEach(n => n.isWalkable = false);
                bot.ResetPath();
                StepUntil(() => GameRun.Field<object>(bot, "_aiPositionUpdateTimer") is float t && t < 1, 1);
                GameRun.Steps(2);
                Assert.Empty(Path(bot));
                rock.ForEach(n => n.isWalkable = true);
                StepUntil(() => Path(bot).Count > 0, 16);
            }
        }

        /// <summary>
        /// Step 50 of 0.02 s; 50 % 15 = 5 (BotBehaviour.cs:156-158).
        /// </summary>
        [Fact]
        public void OnlyGroupFiveRunsAtFixedTimeOne()
        {
            EngineLoop.Reset();
            try
            {
                var bot = new GameObject("Bot").AddComponent<BotBehaviour>();
                while (Time.fixedTime < 1f)
                {
                    EngineLoop.Step();
                }
                Assert.Equal(1f, Time.fixedTime);
                Assert.Equal(0.02f, Time.fixedDeltaTime);
                var runs = new List<uint>();
                for (uint group = 0; group < 15; group++)
                {
                    bot.PathUpdateGroupId = group;
                    if (bot.ShouldUpdate())
                    {
                        runs.Add(group);
                    }
                }
                Assert.Equal(new uint[] { 5 }, runs);
            }
            finally
            {
                EngineLoop.Reset();
            }
        }

        [Fact]
        public void ANewPathReplacesTheOldUnlessBothAreLongWithNearEnds()
        {
            using (var run = new GameRun())
            {
                Battle(run);
                var bot = Bot("Bot 2");
                var grid = GridBase.instance;
                List<Node> Row(int z, int count) => Enumerable.Range(0, count).Select(x => grid.GetNode(x, 2, z)).ToList();

                // A 2-node path closes both; a longer one its first 4.
                var two = Row(0, 2);
                Call(bot, "UpdatePathList", two);
                Assert.Same(two, Path(bot));
                Assert.All(two, n => Assert.False(n.isPathAccessible));
                var twelve = Row(2, 12);
                Call(bot, "UpdatePathList", twelve);
                Assert.Same(twelve, Path(bot));
                Assert.Equal(new[] { false, false, false, false, true }, twelve.Take(5).Select(n => n.isPathAccessible));

                // Both over 10 nodes, ends 7 nodes (140) apart: the old one stays (BotBehaviour.cs:394-404).
                var near = Row(9, 12);
                Call(bot, "UpdatePathList", near);
                Assert.Same(twelve, Path(bot));
                Assert.True(near[0].isPathAccessible);
                // Ends 8 nodes (160) apart: replaced.
                var far = Row(10, 12);
                Call(bot, "UpdatePathList", far);
                Assert.Same(far, Path(bot));
                // A short new one always replaces.
                var ten = Row(9, 10);
                Call(bot, "UpdatePathList", ten);
                Assert.Same(ten, Path(bot));
            }
        }

        [Fact]
        public void ThrustFollowsTheTurnAndTheDistance()
        {
            using (var run = new GameRun())
            {
                Battle(run);
                var bot = Bot("Bot 2");
                var player = bot.Player;
                var movement = player.Movement;
                player.transform.position = Vector3.zero;
                var body = player.GetComponent<Rigidbody>();
                body.velocity = new Vector3(0, 0, 20);
                body.angularVelocity = new Vector3(0, 2, 0);

                // Steers to a one-node path toward the point, ahead of it on +z.
                (float thrust, float strafe, float up) Move(Vector3 point)
                {
                    GameRun.Set(bot, "_pathNEW", new List<Node> { new Node(0, 0, 0, point) });
                    Call(bot, "MoveByPath");
                    return (movement.ThrusterValue, movement.StrafeValue, movement.UpValue);
                }
                Vector3 At(double degrees, float distance) => new Vector3((float)Math.Sin(degrees * Math.PI / 180), 0, (float)Math.Cos(degrees * Math.PI / 180)) * distance;

                Assert.Equal((1f, 0f, 1f), Move(new Vector3(0, 11, 50)));
                Assert.Equal((1f, 0f, -1f), Move(new Vector3(0, -11, 50)));
                Assert.Equal((1f, 0f, 0f), Move(new Vector3(0, 10, 50)));
                // Braking distance 20 / 2 = 10 (BotBehaviour.cs:461-464): within it no thrust, to 30
                // half, beyond full (:471-481).
                Assert.Equal((0f, 1f, 0f), Move(At(20, 9)));
                Assert.Equal((0.5f, 1f, 0f), Move(At(20, 20)));
                Assert.Equal((1f, 1f, 0f), Move(At(20, 31)));
                Assert.Equal((1f, -1f, 0f), Move(At(-20, 31)));
                // A sharp turn (over 30°) reverses at half thrust at any distance.
                Assert.Equal((-0.5f, 1f, 0f), Move(At(45, 9)));
                Assert.Equal((-0.5f, 1f, 0f), Move(At(45, 20)));
                Assert.Equal((-0.5f, 1f, 0f), Move(At(45, 100)));
                // Behind it (20° off straight back) the zones widen by 0.94 of the distance.
                Assert.Equal((0f, 1f, 0f), Move(At(160, 15)));
                Assert.Equal((0.5f, 1f, 0f), Move(At(160, 31)));
                Assert.Equal((1f, 1f, 0f), Move(At(160, 45)));
                // No path: everything stops.
                GameRun.Set(bot, "_pathNEW", new List<Node>());
                Call(bot, "MoveByPath");
                Assert.Equal((0f, 0f, 0f), (movement.ThrusterValue, movement.StrafeValue, movement.UpValue));
            }
        }

        [Fact]
        public void ABotAttacksTheBestScoredEnemyItSeesAndScattersItsAim()
        {
            using (var run = new GameRun())
            {
                Battle(run);
                var bot = Player("Bot 1");
                bot.transform.position = Vector3.zero;
                var a = PlayerController.GlobalPlayer;
                var b = Player("Bot 2");
                var c = Player("Bot 4");
                a.transform.position = new Vector3(0, 0, 200);
                a.Ship.Fireable.Health = 300;
                b.transform.position = new Vector3(100, 0, 0);
                b.Ship.Fireable.Health = 1000;
                c.transform.position = new Vector3(0, 0, -150);
                c.Ship.Fireable.Health = 800;
                GameRun.Set(c, "_isBot", false);
                c.AttackerController.AddAttacker(Player("Bot 3"));
                Player("Bot 6").IsNoticed = false;
                Player("Bot 8").IsNoticed = false;

                // A: lowest health, below 0.7; B: closest, a bot; C: attacked. 2, 2, 1: A, the earlier
                // (BotTargetSelectBehaviourBasic.cs:11-12).
                Assert.Same(a.Ship, bot.TargetableSearcher.BotVisibleTarget);
                Assert.InRange(Vector3.Distance(bot.TargetableSearcher.BotTargetPoint, a.transform.position), 0f, 20.001f);
                var select = Holder.GetTargetSelectBehaviour(1);
                var targets = new[] { a, b, c }.Select(p => p.GetComponent<Targetable>()).ToList();
                Assert.Same(a, select.SelectAttackTarget(targets, bot).Player);
                Assert.Same(b, select.SelectAttackTarget(new[] { targets[1], targets[0], targets[2] }.ToList(), bot).Player);
                // Having hit the bot, C scores 2 as well: the earliest of the three wins.
                bot.AttackerController.AddAttacker(c);
                Assert.Same(a, select.SelectAttackTarget(targets, bot).Player);
                Assert.Same(c, select.SelectAttackTarget(new[] { targets[2], targets[0], targets[1] }.ToList(), bot).Player);

                // It sees nobody: no target; an empty list gives null (:119-120).
                foreach (var enemy in new[] { a, b, c })
                {
                    enemy.IsNoticed = false;
                }
                Assert.Null(bot.TargetableSearcher.BotVisibleTarget);
                Assert.Null(Holder.GetTargetSelectBehaviour(1).SelectAttackTarget(new List<Targetable>(), bot));
            }
        }

        [Fact]
        public void TheAimScattersWithDistanceBetweenTheLimits()
        {
            using (var run = new GameRun())
            {
                Battle(run);
                var bot = Player("Bot 1");
                var select = Holder.GetTargetSelectBehaviour(1);
                Assert.Null(select.SelectAttackTarget(new List<Targetable>(), bot));
                Assert.Null(Holder.GetTargetSelectBehaviour(101));

                float MaxOffset(float distance)
                {
                    var point = new Vector3(0, 0, distance);
                    return Enumerable.Range(0, 500).Max(i => Vector3.Distance(select.TransformTargetPointForBot(Vector3.zero, point, bot), point));
                }
                // Radius 20: none to 50, half the radius at 100, all of it from 150
                // (BotTargetSelectBehaviourBasic.cs:137-140).
                Assert.Equal(0f, MaxOffset(40));
                Assert.Equal(0f, MaxOffset(50));
                Assert.InRange(MaxOffset(100), 8f, 10.001f);
                Assert.InRange(MaxOffset(150), 16f, 20.001f);
                Assert.InRange(MaxOffset(1000), 16f, 20.001f);
            }
        }
    }
}
