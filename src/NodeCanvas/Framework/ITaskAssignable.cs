namespace NodeCanvas.Framework{

	///Use this interface on component types to support direct task assignment/referencing.
	///Useful when a TaskOwner is not necessarily used (such as when GameObjects have a custom Monobehaviour that acts as root task container)
    public interface ITaskAssignable {
    	/// <summary>
    	/// Both get and set are required, so the task reference can be swapped.
    	/// </summary>
    	Task task {get;set;}
    }
}
