/*
 * Lists the screens and popups the game can be in, from the intro video through play to its result
 * and settings popups.
 */
namespace  GameBase
{
	public enum GameState
	{
        /// <summary>
        /// none is zero, so an unassigned GameState field reads as none.
        /// </summary>
        none = 0,  
        IntroVideo, 
		MainMenu,
		EpisodeSelectMenu,
		ModeSelectMenu,
		WeaponSelectMenu,
		LevelSelectMenu,
		LoadingMenu,
		GamePlay,
		GamePausePopup,
		GamePlayExit,
		LevelCompletePopup,
		LevelFailPopup,
		LevelOutOfTimePopup,
        LevelRevivePopup,
		GameRatingPopup,
		GameSettingsPopup,
		UnlockEpisodePopup,
		UnlockLevelPopup,
		LockedLevelPopup,
        SkipLevelPopup,
        ShowSolutionPopup,
	}
}
