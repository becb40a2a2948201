namespace ParadoxNotion.Serialization.FullSerializer{

	/// <summary>
	/// Default is 2, so a zero-initialized value means OptIn, not Default.
	/// </summary>
	public enum fsMemberSerialization {
	    /// <summary>
	    /// Only serialize fields/properties that have the [SerializeField] attribute.
	    /// </summary>
	    OptIn = 0,

	    /// <summary>
	    /// Serialize all fields/properties except for those that have the [NonSerialized] attribute.
	    /// </summary>
	    OptOut = 1,

	    /// <summary>
	    /// Serialize all public fields/properties except for those that have the [NonSerialized] attribute, or serialize all fields/properties with the [SerializeField] attribute.
	    /// </summary>
	    Default = 2
	}
}
