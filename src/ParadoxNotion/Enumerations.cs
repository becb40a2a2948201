/*
 * Shared option enums for mouse buttons, collision, trigger and mouse events, comparisons,
 * arithmetic operations, play directions and press types. CompactStatus keeps only Failure and
 * Success, in that order.
 */
namespace ParadoxNotion{

	///Button keys
	public enum ButtonKeys{Left, Right, Middle}
	
	public enum CollisionTypes{CollisionEnter, CollisionExit, CollisionStay}
	
	public enum CompareMethod{EqualTo, GreaterThan, LessThan, GreaterOrEqualTo, LessOrEqualTo}

	public enum CompactStatus {Failure, Success}

    public enum MouseClickEvent{MouseDown, MouseUp}
    
    public enum MouseInteractionTypes{MouseEnter, MouseExit, MouseOver}

	public enum OperationMethod {Set, Add, Subtract, Multiply, Divide}

	public enum PlayDirections {Forward, Backward, Toggle}

	public enum PressTypes {Down, Up, Pressed}

	public enum TriggerTypes {TriggerEnter, TriggerExit, TriggerStay}
}
