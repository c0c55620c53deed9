using AForge.Neuro;
using AForge.Neuro.Learning;
using System.Collections.Generic;

namespace DALNONIX.AsyncAI {
	/// <summary>
	/// Rete neurale utilizzata dall'AI Asincrona per valutare la probabilita' di successo di un attacco.
	/// </summary>
	public class CombatNeuralNetwork : ActivationNetwork {

		/// <summary>
		/// Sigmoid function alpha value.
		/// </summary>
		public const double SIGMOID_ALPHA = 2;

		/// <summary>
		/// Input layer size.
		/// </summary>
		public const int INPUT_LAYER_SIZE = 29;

		/// <summary>
		/// Oggetto utilizzato per il training della rete neurale.
		/// </summary>
		BackPropagationLearning backPropagationLearning;

		/// <summary>
		/// Crea una rete neurale con funzione di attivazione sigmoide e i layer indicati.
		/// </summary>
		/// <param name="layerSizes">Array con il numero di neuroni per ogni layer.</param>
		public CombatNeuralNetwork(int[] layerSizes) : base(new SigmoidFunction(SIGMOID_ALPHA), INPUT_LAYER_SIZE, layerSizes) {
		}

		/// <summary>
		/// Crea una rete neurale con i layer indicati e ne imposta pesi e soglie.
		/// </summary>
		public CombatNeuralNetwork(int[] layerSizes, List<double> weights, List<double> thresholds) : this(layerSizes) { Weights = weights; Thresholds = thresholds; }

		/// <summary>
		/// Inizializzazione statica della rete neurale. Quando viene invocata questa inizializzazione, la classe
		/// estende AForge Neural Network Library che si assicura di istanziare tutto cio' cui abbiamo bisogno per l'AI,
		/// grazie alle informazioni che SerializedCombatBrain mette a nostra disposizione.
		/// </summary>
		public static readonly CombatNeuralNetwork instance = new CombatNeuralNetwork(SerializedCombatBrain.layers, SerializedCombatBrain.weights, SerializedCombatBrain.thresholds);

		/// <summary>
		/// Setter per impostare tutti i pesi della rete neurale.
		/// </summary>
		public List<double> Weights {
			// Weights are read as one flat list, layer by layer, neuron by neuron, input by input;
			// the list must hold exactly the sum over neurons of their input counts, in that
			// order, or the setter throws or misplaces weights.
			set {
				var i = 0;
				for (var l = 0; l < LayersCount; l++) {
					// The first layer's neurons each take INPUT_LAYER_SIZE inputs; later layers
					// take the previous layer's neuron count.
					var layer = this[l]; for (var n = 0; n < layer.NeuronsCount; n++) {
						var neuron = layer[n];
						for (var t = 0; t < neuron.InputsCount; t++) {
							neuron[t] = value[i++];
						}
					}
				}
			}
		}

		/// <summary>
		/// Setter per impostare tutte le soglie della rete neurale.
		/// </summary>
		public List<double> Thresholds {
			// One threshold per neuron, in the same layer-then-neuron order as Weights; the list
			// length must equal the total neuron count.
			set {
				var i = 0;
				for (var l = 0; l < LayersCount; l++) {
					var layer = this[l]; for (var n = 0; n < layer.NeuronsCount; n++) {
						var neuron = layer[n];
						neuron.Threshold = value[i++];
					}
				}
			}
		}

	}

}
