/*
 * Contract for objects that expose a parameterless Update method to call.
 */
namespace NodeCanvas.Framework
{
    public interface IUpdatable
    {
        void Update();
    }
}
