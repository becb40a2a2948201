namespace NodeCanvas.Framework{

	///Iplement to container classes to support direct access to sub tasks for OnGraphStarted distribution
	public interface ISubTasksContainer {
		/// <summary>
		/// Implementers return the sub tasks they hold, in array order.
		/// </summary>
		Task[] GetTasks();
	}
}
