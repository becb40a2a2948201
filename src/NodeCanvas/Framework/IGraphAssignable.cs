namespace NodeCanvas.Framework{

	///Use this interface on components types to support direct graph assignment/referencing.
	///Useful when a GraphOwner is not necessarily used (such as when GameObjects have a custom Monobehaviour that acts as graph owner)
    public interface IGraphAssignable {
        /// <summary>
        /// Settable, so the assigned graph can be replaced through this interface.
        /// </summary>
        Graph nestedGraph {get;set;}
        Graph[] GetInstances();
    }
}
