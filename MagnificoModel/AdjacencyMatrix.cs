/*
 * Stores land and sea adjacency between regions as two flattened square bool arrays in row-major
 * order.
 */
using ProtoBuf;
using System;

[Serializable, ProtoContract]
public class AdjacencyMatrix {

	[ProtoMember(10)]
	public bool[] landMatrix;

	[ProtoMember(11)]
	public bool[] seaMatrix;

	/// <summary>
	/// Sizes both arrays from landMatrix, so seaMatrix must have the same length; 42 regions give
	/// 1764 entries, and [2,5] reads index 2*42+5 = 89.
	/// </summary>
	public bool this [int i, int j] { get {
		int size = (int) Math.Sqrt(landMatrix.Length);
		return landMatrix [i * size + j] || seaMatrix [i * size + j];
	} }

	public bool GetLandAdjacency(int i, int j) {
		int size = (int) Math.Sqrt(landMatrix.Length);
		return landMatrix [i * size + j];
	}

	public bool GetSeaAdjacency(int i, int j) {
		int size = (int) Math.Sqrt(seaMatrix.Length);
		return seaMatrix [i * size + j];
	}
}
