namespace NodeCanvas{

	///The status of a node or task
	public enum Status {
		/// <summary>
		/// Failure and Success are 0 and 1, the same values as ParadoxNotion.CompactStatus.
		/// </summary>
		Failure = 0,
		Success = 1,
		Running = 2,
		Resting = 3,
		Error = 4
	}
}
