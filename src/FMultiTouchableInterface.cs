/// <summary>
/// Contract for objects that take all current touches together per call.
/// </summary>
public interface FMultiTouchableInterface {
	void HandleMultiTouch(FTouch[] touches);
}
