/*
 * Describes one card by its type and numeric stats, and sorts the type into machine, upgrade and
 * specialist groups using fixed lists of CardType values.
 */
using ProtoBuf;
using System;



[Serializable, ProtoContract]
public class Card {
	[ProtoMember(10)]
	public CardType type;
	[ProtoMember(11)]
	public int activationCost;
	[ProtoMember(12)]
	public int upgradeSlots;
	[ProtoMember(13)]
	public int dice;
	[ProtoMember(14)]
	public int hits;
	[ProtoMember(15)]
	public int income;
	[ProtoMember(16)]
	public int victoryPoints;

	public Card() {  }

	/// <summary>
	/// A type outside a method's list returns false, so a type that appears in none of the lists
	/// returns false from all five classification methods.
	/// </summary>
	public bool IsMachine() {
		return type == CardType.AIRPLANE || type == CardType.TANK;
	}

	public bool IsInfantryUpgrade() {
		return type == CardType.BATTLE_WAGON || type == CardType.BOMBARD || type == CardType.MULTI_GUN || type == CardType.MISSILE || type == CardType.GREAT_CANNON || type == CardType.ANTI_TANK_BOMB || type == CardType.ANTI_AIRCRAFT_CULVERIN;
	}

	public bool IsAirplaneUpgrade() {
		return type == CardType.GYROSCOPE || type == CardType.PARATROOPER;
	}

	public bool IsTankUpgrade() {
		return type == CardType.MECHANICAL_TRANSMISSION_GEAR || type == CardType.CANNON_LIGHTER || type == CardType.MULTI_CANNON;
	}
	
	public bool IsSpecialist() {
		return type == CardType.AUTOMATON || type == CardType.ARMORED_SHIP || type == CardType.SUBMARINE || type == CardType.MASTER_CONSTRUCTOR || type == CardType.MOTORIZED_TRANSPORT || type == CardType.BRIDGE;
	}

	public override string ToString() {
		return string.Format("[Card](T:{0})(AC:{1})(US:{2})(D:{3})(H:{4})(I:{5})(VP:{6})", type, activationCost, upgradeSlots, dice, hits, income, victoryPoints);
	}
}
