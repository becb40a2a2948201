// Stand-in for NodeCanvas.Framework (NodeCanvas): the Graph, BBParameter and Task types that src's NodeCanvas interfaces name.
namespace NodeCanvas.Framework
{
	public abstract class Graph : UnityEngine.ScriptableObject { }

	public abstract class BBParameter { }

	public abstract class Task { }
}
