/*
 * Mutable struct of IDs, army numbers, cards and castelLevel; copies share the same array and
 * list.
 */
using System.Collections.Generic;

public struct GarrisonDetails
{
    public int playerID;
    public int regionID;
    public int colorID;
    public int[] armyNumber;
    public List<Card> activeCards;
    public int castelLevel;
}
