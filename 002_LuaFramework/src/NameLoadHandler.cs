using System;
using UnityEngine;

/// <summary>
/// Message payload asking for a name to be loaded.
/// </summary>
public class NameLoadHandler : IECMessage {
	
	#region Fields

	public long id;

	public int type;

	/// <summary>
	/// Possible values for the int type field.
	/// </summary>
	public enum Type{
		Player = 1,
		Npc  = 2
	}
	#endregion

	#region Constructors
	// Initializes a new instance of the NameLoadHandler class.
	public NameLoadHandler() {
	}
	#endregion
}
