/*
 * Names sound events; none, being zero, is the default value.
 */
namespace  GameBase
{
	public enum SoundState
	{
		none = 0,
		LevelComplete,
		LevelFail,
		PopupSound,
		ButtonClickSound,
		PlayerMove,
		GameStart,
		TargetHit
	}
}
