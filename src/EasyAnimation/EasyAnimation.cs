/*
 * Enums naming the easing curves for animations and whether an action plays at start or at end.
 */
namespace EasyAnimation
{
    public enum EaseActionMethod
    {
        Linear,
        SineEaseIn,
        SineEaseOut,
        SineEaseInOut,
        BounceEaseOut,
        BackEaseOut,
        BackEaseIn,
        CubicEaseOut,
        CubicEaseIn,
        CubicEaseInOut
    }

    public enum PlayActionType
    {
        On_Start,
        On_End
    }
}
