/// <summary>
/// How a hazard kills the player; each DeathStatic selects one for the RunnerController.
/// </summary>
public enum DeathType
{
}
