/// <summary>
/// What the ending runner is doing; RunnerController_TheEnd.ActionMode switches on it.
/// </summary>
public enum ActionState
{
	Default,
	Jumping,
	DoubleJumping,
	Stopping,
	Falling,
	PullUp,
	FinishLevelDance
}
