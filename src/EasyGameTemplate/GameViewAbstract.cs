/*
 * Base class for view components, with empty init, enable and disable hooks for subclasses.
 */
using UnityEngine;
namespace EasyGameTemplate
{
    public abstract class GameViewAbstract : MonoBehaviour, GameViewInterface
    {

        //=====================================================================================================================

        public virtual void View_Init()
        {
            ;
        }

        public virtual void View_Disable()
        {
            ;
        }

        public virtual void View_Enable()
        {
            ;
        }

        public virtual void View_Destory()
        {
            // Runs the disable hook and then only deactivates the GameObject, so the view object
            // itself stays in the scene.
            View_Disable();
            gameObject.SetActive(false);

        }
        //=====================================================================================================================

    }
}
