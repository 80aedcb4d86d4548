/// <summary>
/// Directions as InputManager.SetPressDown understands them: 1 down, 2 left, 3 up, 4 right.
/// </summary>
public enum ActorDirections
{
	None = 0,
	Down = 1,
	Left = 2,
	Up = 3,
	Right = 4
}
