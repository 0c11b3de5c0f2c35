using UnityEngine;

/// <summary>
/// Message payload carrying the id of an NPC to load.
/// </summary>
public class NpcLoadHandler : IECMessage {
	
	#region Fields

	public long id;
	#endregion

	#region Constructors
	// Initializes a new instance of the NpcLoadHandler class.
	public NpcLoadHandler() {
	}
	#endregion
}
