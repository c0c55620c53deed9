using System.Collections.Generic;

namespace DALNONIX.AsyncAI
{
    /// <summary>
    /// Static storeage for the codified combat brain.
    /// </summary>
    public static partial class SerializedCombatBrain
    {
        /// <summary>
        /// Static and unsynchronized, so all readers and writers share one copy; null until
        /// assigned.
        /// </summary>
        public static int[] layers;
        /// <summary>
        /// Filled and read by other code, so its order must match what they expect.
        /// </summary>
        public static List<double> weights;
        public static List<double> thresholds;
    }
}
