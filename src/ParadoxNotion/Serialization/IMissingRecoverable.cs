namespace ParadoxNotion.Serialization{
	///Use for missing recovery of types
	public interface IMissingRecoverable {
		/// <summary>
		/// Holds the unresolved type name as text, and recoveryState keeps its state as a string.
		/// </summary>
		string missingType {get;set;}
		string recoveryState {get;set;}
	}
}
