/*
 * Records a game as its initializer plus the ordered list of actions received, with timestamps and
 * a version.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

[Serializable, ProtoContract]
 public class GameStateSave {
	[ProtoMember(1)]
	public string dateTimeRepresentation;

	[ProtoMember(2)]
	public GameStateInitializer gameStateInitializer;

	[ProtoMember(3)]
	public List<MAction> actionHistoryList = new List<MAction>();

	[ProtoMember(4)]
	public int acceptedActionCount = 0;

	[ProtoMember(5)]
	public DALNONIXVersion version = DALNONIXVersion.V1_0;

	[ProtoMember(6)]
	public DateTime created = DateTime.UtcNow;

	[ProtoMember(7)]
	public DateTime modified = DateTime.UtcNow;

	/// <summary>
	/// Stamps the local time as text and appends the action; acceptedActionCount and modified are
	/// left unchanged here.
	/// </summary>
	public void ActionReceived(MAction action) {
		dateTimeRepresentation = DateTime.Now.ToString();
		actionHistoryList.Add(action);
	}

	public override string ToString ()
	{
		// Requires gameStateInitializer to be set; otherwise this throws.
		return string.Format ("GameStateSave ({0}): {1}", dateTimeRepresentation, gameStateInitializer.ToString());
	}

}
