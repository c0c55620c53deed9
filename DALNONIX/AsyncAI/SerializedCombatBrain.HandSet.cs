// A plain hand-set brain, not a trained one: a single sigmoid neuron over the 29 inputs of
// CombatNeuralUtils.GetNeuralInputsForCombat.
using System.Collections.Generic;

namespace DALNONIX.AsyncAI
{
    public static partial class SerializedCombatBrain
    {
        static SerializedCombatBrain()
        {
            layers = new int[] { 1 };
            weights = new List<double>
            {
                // sea-only crossing
                -1.0,
                // attacking infantry, airplanes, tanks
                2.0, 0.8, 1.0,
                // the ten attacker cards
                0.3, 0.3, 0.3, 0.3, 0.3, 0.3, 0.3, 0.3, 0.3, 0.3,
                // defending infantry, airplanes, tanks, castle level
                -3.0, -1.0, -1.5, -2.0,
                // the eleven defender cards
                -0.3, -0.3, -0.3, -0.3, -0.3, -0.3, -0.3, -0.3, -0.3, -0.3, -0.3
            };
            thresholds = new List<double> { -0.5 };
        }
    }
}
