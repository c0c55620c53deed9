/*
 * Runs games in which the AI drives every player, either one game at a time or many at once on the
 * thread pool. SimulateGameThreaded gives each game its own copy of the state and a seed, then
 * hands it to SimulateGame and reports through the success or error callback. SimulateGame links
 * the rules engine's request hooks to the AI. Each hook queues the AI's action, and the engine's
 * PollEvent dequeues it, so a hook must run before its matching poll.
 */
using System.Threading;
using System;
using System.Collections.Generic;
using ProtobufWrapper;

namespace DALNONIX.AsyncAI {
    public class AITester {
        /// <summary>
        /// Returns as soon as the games are queued, and the callbacks later run on pool threads,
        /// possibly at the same time. aiConfigurations is indexed by player id.
        /// </summary>
        public static void SimulateGameThreaded(int numberOfGames, GameStateInitializer gsi, GameStateData gsd, AIConfig[] aiConfigurations, bool randomizeSeed, int maxParallelThreads, Action<GameStateInitializer, GameStateData> onSimulationCompleted, Action<Exception> onSimulationError, Func<bool> breakCondition) {
            var rand = new Random();
            // This seed is drawn once, so when randomizeSeed is false every game uses the same
            // seed.
            int randomSeed = rand.Next(int.MinValue, int.MaxValue);
            // Caps the process-wide pool at maxParallelThreads worker threads and 1 I/O completion
            // thread.
            ThreadPool.SetMaxThreads(maxParallelThreads, 1);
            for (int i = 0; i < numberOfGames; i++) {
                ThreadPool.QueueUserWorkItem(new WaitCallback((object state) => {
                    // Gives each game its own copy, so concurrent games never change the shared
                    // gsi or gsd.
                    GameStateInitializer gsii = ProtobufWrapper.ProtobufWrapper.Clone(gsi);
                    int seed;
                    // Random is not thread-safe, so draws from the shared instance are serialized.
                    lock (rand) {
                        seed = rand.Next(int.MinValue, int.MaxValue);
                    }
                    gsii.randomSeed = randomizeSeed ? seed : randomSeed;
                    GameStateData gsdd = ProtobufWrapper.ProtobufWrapper.Clone(gsd);
                    Exception error = SimulateGame(gsii, gsdd, aiConfigurations, breakCondition);
                    if (error != null) {
                        onSimulationError(error);
                    } else {
                        onSimulationCompleted(gsii, gsdd);
                    }
                }));
            }
        }

        public static Exception SimulateGame(GameStateInitializer gsi, GameStateData gsd, AIConfig[] aiConfigs, Func<bool> breakCondition) {
            AI ai = new AI();
            // Carries actions from a request hook to the engine's next PollEvent. Each game has
            // its own queue.
            Queue<MAction> mActionCache = new Queue<MAction>();
            var rd = new RulesData();
            rd.gsi = gsi;
            rd.gsd = gsd;
            rd.PollEvent = (int playerId, Type type) => {
                // Checked on every poll, so a caller's flag can abort a running game by throwing.
                if (breakCondition()) { //poor man exception raiser
                    throw new Exception("BreakCondition");
                }
                // Polling with an empty queue throws here, and the game ends as an error.
                return mActionCache.Dequeue();
            };
            rd.AutoDestructionAction = (int playerId) => {
                mActionCache.Enqueue(ai.GetAutoDestructionAction(rd.gsd, playerId, aiConfigs[playerId]));
            };
            rd.WaveConfigurationAction = (int playerId) => {
                mActionCache.Enqueue(ai.GetWaveConfigurationAction(rd.gsd, playerId, aiConfigs[playerId]));
            };
            rd.GreatCannonAction = (int playerId) => {
                mActionCache.Enqueue(ai.GetGreatCannonAction(rd.gsd, playerId, aiConfigs[playerId]));
            };
            rd.ParaAction = (int playerId) => {
                mActionCache.Enqueue(ai.GetParaAction(rd.gsd, playerId, aiConfigs[playerId]));
            };
            rd.PostParaAction = (int playerId) => {
                mActionCache.Enqueue(ai.GetPostParaAction(rd.gsd, playerId, aiConfigs[playerId]));
            };
            rd.MissileAction = (int playerId) => {
                mActionCache.Enqueue(ai.GetMissileAction(rd.gsd, playerId, aiConfigs[playerId]));
            };
            rd.AntiTankBombAction = (int playerId) => {
                mActionCache.Enqueue(ai.GetAntiTankBombAction(rd.gsd, playerId, aiConfigs[playerId]));
            };
            rd.SelectBaseAction = (int playerId) => {
                mActionCache.Enqueue(ai.GetSelectBaseAction(rd.gsd, playerId, aiConfigs[playerId]));
            };
            rd.BidAction = (int playerId) => {
                mActionCache.Enqueue(ai.GetBidAction(rd.gsd, playerId, aiConfigs[playerId]));
            };
            rd.BidChoiceAction = (int playerId) => {
                mActionCache.Enqueue(ai.GetBidChoiceAction(rd.gsd, playerId, aiConfigs[playerId]));
            };
            rd.TurnAction = (int playerId) => {
                // A turn can hold several moves, and the AI is asked again only after the last
                // batch has been fully polled. For example, three moves feed three successive
                // polls.
                if (mActionCache.Count == 0) {
                    foreach (var move in ai.GetTurnAction(rd.gsd, playerId, aiConfigs[playerId])) {
                    mActionCache.Enqueue(move);
                    }
                }
            };
            var simulatedGame = Rules.Game(rd);
            try {
                // Advances the game enumerator one step, and anything thrown during it is returned
                // instead of propagated.
                simulatedGame.MoveNext();
            }
            catch (Exception e) {
                return e;
            }
            return null;
        }
    }
}
