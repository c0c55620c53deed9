/*
 * Defines three enums with explicitly numbered values for card kinds, a version tag and die faces.
 * Each number is fixed by hand, so any stored integer keeps its meaning only while these numbers
 * stay unchanged.
 */
using ProtoBuf;

public enum CardType
{
	AIRPLANE = 0,
	TANK = 1,
	GYROSCOPE = 2,
	ANTI_TANK_BOMB = 3,
	PARATROOPER = 4,
	ANTI_AIRCRAFT_CULVERIN = 5,
	MECHANICAL_TRANSMISSION_GEAR = 6,
	CANNON_LIGHTER = 7,
	MULTI_CANNON = 8,
	AUTOMATON = 9,
	MULTI_GUN = 10,
	BATTLE_WAGON = 11,
	BOMBARD = 12,
	GREAT_CANNON = 13,
	SUBMARINE = 14,
	ARMORED_SHIP = 15,
	MISSILE = 16,
	WORK_OF_ART = 17,
	MAGNIFICO = 18,
	INFANTRY = 19,
	EMPTY = 20,
	MASTER_CONSTRUCTOR = 21,
	MOTORIZED_TRANSPORT = 22,
	BRIDGE = 23
}
public enum DALNONIXVersion
{
	V1_0 = 0,
	V1_1 = 1,
	V1_2 = 2
}
public enum DieResult
{
	VITRUVIAN_MAN = 0,
	BLANK = 1,
	EXPLOSION = 2
}
