/// <summary>
/// Board directions: the four sides come before Count, with diagonal and teleport entries after it.
/// </summary>
public abstract class PuzzleScene
{
	public enum PuzzleDir
	{
		Down,
		Left,
		Up,
		Right,
		Count,
		DownLeft,
		DownRight,
		UpLeft,
		UpRight,
		TeleportFrom,
		TeleportTo,
		None
	}
}
