/// <summary>
/// Callbacks for a single touch's began, moved, ended and canceled phases, plus a priority.
/// </summary>
public interface FSingleTouchableInterface
{
	bool HandleSingleTouchBegan (FTouch touch);
	void HandleSingleTouchMoved (FTouch touch);
	void HandleSingleTouchEnded (FTouch touch);
	void HandleSingleTouchCanceled (FTouch touch);
		
	int touchPriority
	{
		get;	
	}
}
