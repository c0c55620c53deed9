// Stand-in for the AForge.Neuro library, which no package registry here serves: only the members
// that CombatNeuralNetwork calls, with the real forward pass of a layered sigmoid network.
using System;

namespace AForge.Neuro {
	/// <summary>
	/// f(x) = 1 / (1 + e^(-alpha x)).
	/// </summary>
	public class SigmoidFunction {
		readonly double alpha;

		public SigmoidFunction(double alpha) {
			this.alpha = alpha;
		}

		public double Function(double x) {
			return 1 / (1 + Math.Exp(-alpha * x));
		}
	}

	public class Neuron {
		readonly double[] weights;

		public Neuron(int inputsCount) {
			weights = new double[inputsCount];
		}

		public int InputsCount { get { return weights.Length; } }

		public double this[int index] {
			get { return weights[index]; }
			set { weights[index] = value; }
		}

		public double Threshold { get; set; }
	}

	public class Layer {
		readonly Neuron[] neurons;

		public Layer(int neuronsCount, int inputsCount) {
			neurons = new Neuron[neuronsCount];
			for (int n = 0; n < neuronsCount; n++) neurons[n] = new Neuron(inputsCount);
		}

		public int NeuronsCount { get { return neurons.Length; } }

		public Neuron this[int index] { get { return neurons[index]; } }

		/// <summary>
		/// Each neuron gives f(sum of weight times input + threshold).
		/// </summary>
		public double[] Compute(double[] input, SigmoidFunction function) {
			var output = new double[neurons.Length];
			for (int n = 0; n < neurons.Length; n++) {
				double sum = neurons[n].Threshold;
				for (int i = 0; i < neurons[n].InputsCount; i++) sum += neurons[n][i] * input[i];
				output[n] = function.Function(sum);
			}
			return output;
		}
	}

	/// <summary>
	/// Layers of sigmoid neurons: the first takes inputsCount inputs, each later one the previous
	/// layer's outputs.
	/// </summary>
	public class ActivationNetwork {
		readonly SigmoidFunction function;
		readonly Layer[] layers;

		public ActivationNetwork(SigmoidFunction function, int inputsCount, params int[] neuronsCount) {
			this.function = function;
			layers = new Layer[neuronsCount.Length];
			for (int l = 0; l < neuronsCount.Length; l++) {
				layers[l] = new Layer(neuronsCount[l], l == 0 ? inputsCount : neuronsCount[l - 1]);
			}
		}

		public int LayersCount { get { return layers.Length; } }

		public Layer this[int index] { get { return layers[index]; } }

		public double[] Compute(double[] input) {
			double[] output = input;
			foreach (Layer layer in layers) output = layer.Compute(output, function);
			return output;
		}
	}
}

namespace AForge.Neuro.Learning {
	/// <summary>
	/// Only the type of CombatNeuralNetwork's unused training field.
	/// </summary>
	public class BackPropagationLearning {
	}
}
