/// <summary>
/// The entries of GameLogger's state stack; NONE stands for an empty stack.
/// </summary>
public enum GameState
{
	NONE,
	GAME,
	MENU,
	WIN,
	LOSE
}
