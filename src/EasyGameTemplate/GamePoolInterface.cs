/*
 * Lifecycle hooks a pooled object implements: disable, enable and destroy.
 */
namespace EasyGameTemplate{
	public interface GamePoolInterface {

		void Pool_Disable ();

		void Pool_Enable ();

		void Pool_Destory();
	}
}
