/*
 * View lifecycle hooks: initialise, disable, enable and destroy a game view.
 */
namespace EasyGameTemplate{
	public interface GameViewInterface {

		void View_Init ();

		void View_Disable ();

		void View_Enable ();

		void View_Destory();

	}
}
