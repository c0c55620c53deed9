/*
 * Describes one player's name, color, symbol and AI flag, with a readable ToString that
 * GameStateInitializer joins into its own output.
 */
using ProtoBuf;
using System;

[Serializable, ProtoContract]
public class PlayerSetting {
	[ProtoMember(1)]
	public string name;
	[ProtoMember(2)]
	public int color;
	[ProtoMember(3)]
	public int symbol;
	[ProtoMember(4)]
	public bool isAI;

	public override string ToString ()
	{
		return string.Format ("[PlayerSetting] Name: {0} - Color: {1} - Symbol: {2} - isAI: {3}", name, color, symbol, isAI);
	}

}
