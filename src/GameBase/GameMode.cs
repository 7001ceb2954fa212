/*
 * Lists the game modes: Normal is 0, and each later member counts up by one.
 */
namespace  GameBase
{
    public enum GameMode
	{
		Normal = 0,
		Easy,
		Medium,
		Hard,
		Free,
		Fun,
		Kids,
        Invincible,
	}
}
