/*
 * Holds one AI player's tunable parameters as a protobuf record, and defines two field attributes
 * that attach a min, max and mutation value, plus a length for arrays, to the parameters marked
 * for variation. The attributes are metadata only; nothing in this file clamps a field to its
 * bounds or checks an array's length. Untagged fields such as projectBidAllThreshold,
 * attackValueThreshold and the infantry counts keep fixed defaults. The fitness pair and
 * configGuid are serialized alongside the parameters, so a config and its scores travel together.
 */
using ProtoBuf;
using System;

[AttributeUsage(AttributeTargets.Field)]
public class GeneticDomainAttribute : Attribute {
	public float min;
	public float max;
	public float mutation;
	public GeneticDomainAttribute (float min, float max, float mutation) {
		this.min = min;
		this.max = max;
		this.mutation = mutation;
	}
}

[AttributeUsage(AttributeTargets.Field)]
public class GeneticDomainArrayAttribute : GeneticDomainAttribute {
	public int length;
	public GeneticDomainArrayAttribute (float min, float max, float mutation, int length) : base(min, max, mutation) {
		this.length = length;
	}
}

[Serializable, ProtoContract]
public class AIConfig {
	[ProtoMember(47)]
	public int infantryLeftDefendingWhenLastInTurnOrder = 1;

	/// <summary>
	/// Null until assigned; the attribute's length of 17 is not applied to the array by this class.
	/// </summary>
	[ProtoMember(10), GeneticDomainArray(0f, 1f, 0.1f, 17)]
	public float[] turnActionPriority;
	[ProtoMember(11), GeneticDomainArray(0f, 1f, 0.1f, 21)]
	public float[] projectPriority;

    [ProtoMember(41)]
    public string configGuid = Guid.NewGuid().ToString();

	[ProtoMember(12), GeneticDomain(0f, 1f, 0.1f)]
	public float projectBidThreshold;
	[ProtoMember(13), GeneticDomain(0f, 1f, 0.1f)]
	public float projectTakeThreshold;
	[ProtoMember(14)]
	public float projectBidAllThreshold;

	/// <summary>
	/// Both start at zero; they are stored scores and are not computed from the other fields here.
	/// </summary>
	[ProtoMember(42)]
	public float fitness = 0;
	[ProtoMember(43)]
	public float intergenerationalFitness = 0;

	[ProtoMember(15), GeneticDomain(-1f, 1f, 0.1f)]
	public float attackTerritoryWeight;
	[ProtoMember(16), GeneticDomain(-1f, 1f, 0.1f)]
	public float attackCastleWeight;
	[ProtoMember(17), GeneticDomain(-1f, 1f, 0.1f)]
	public float attackPerfectCityWeight;

	[ProtoMember(18), GeneticDomain(-1f, 1f, 0.1f)]
	public float attackTerritoriesLeaderWeight;
	[ProtoMember(19), GeneticDomain(-1f, 1f, 0.1f)]
	public float attackBecomeTerritoriesLeaderWeight;
	[ProtoMember(20), GeneticDomain(-1f, 1f, 0.1f)]
	public float attackAgainstTerritoriesLeaderWeight;

	[ProtoMember(21), GeneticDomain(-1f, 1f, 0.1f)]
	public float attackCastleLeaderWeight;
	[ProtoMember(22), GeneticDomain(-1f, 1f, 0.1f)]
	public float attackBecomeCastleLeaderWeight;
	[ProtoMember(23), GeneticDomain(-1f, 1f, 0.1f)]
	public float attackAgainstCastleLeaderWeight;

	[ProtoMember(24), GeneticDomain(-1f, 1f, 0.1f)]
	public float attackProjectLeaderWeight;
	[ProtoMember(25), GeneticDomain(-1f, 1f, 0.1f)]
	public float attackAgainstProjectLeaderWeight;

	[ProtoMember(26), GeneticDomain(-1f, 1f, 0.1f)]
	public float attackMagnificoWeight;
	[ProtoMember(27), GeneticDomain(-1f, 1f, 0.1f)]
	public float attackAgainstMagnificoWeight;

	[ProtoMember(28), GeneticDomain(-1f, 1f, 0.1f)]
	public float attackTopPlayerWeight;
	[ProtoMember(29), GeneticDomain(-1f, 1f, 0.1f)]
	public float attackAgainstTopPlayerWeight;

	[ProtoMember(30), GeneticDomain(-1f, 1f, 0.1f)]
	public float attackAgainstPVWeight;
	[ProtoMember(31)]
	public float attackAgainstInfantryWeight;
	[ProtoMember(32)]
	public float attackAgainstMachinesWeight;

	[ProtoMember(33)]
	public float attackValueThreshold;

	[ProtoMember(34), GeneticDomain(0f, 1f, 0.1f)]
	public float attackRiskClass;
	[ProtoMember(35), GeneticDomain(0f, 1f, 0.1f)]
	public float attackCastleRiskClass;
	[ProtoMember(36), GeneticDomain(0f, 1f, 0.1f)]
	public float attackPerfectCityRiskClass;
	[ProtoMember(37), GeneticDomain(-1f, 1f, 0.1f)]
	public float attackAgainstTopPlayerRiskClassAdditive;

	[ProtoMember(38), GeneticDomain(0f, 1f, 0.1f)]
	public float invasionInfantryWeight;
	[ProtoMember(39), GeneticDomain(0f, 1f, 0.1f)]
	public float invasionCoinsWeight;
	[ProtoMember(40), GeneticDomain(0f, 1f, 0.1f)]
	public float invasionBorderCountWeight;

	[ProtoMember(44)]
	public float randomReinforcePerfectCities = 0.7f;

	[ProtoMember(45)]
	public float randomSkipAttack = 0.0f;

	[ProtoMember(46)]
	public int infantryLeftDefending = 3;

	[ProtoMember(48)]
	public int numberOfAttackSimulations = 1;
}
