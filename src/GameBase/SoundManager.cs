/*
 * Plays background music and short effects as a persistent singleton. Effects rotate through the
 * soundSources pool, and music follows GameManager's current state whenever that state changes.
 * Volumes come from UserPrefs on Start and are clamped to 0–1 on every update.
 */
using UnityEngine;

namespace GameBase
{
	public class SoundManager : MonoBehaviour {

		public static SoundManager instance;

		[Header("Audio Source")]
		[SerializeField] private AudioSource musicSource;
		[SerializeField] private AudioSource[] soundSources;

		[Header("Audio")]
		[SerializeField] private AudioClip mainMenuBgMusic;
		[SerializeField] private AudioClip gameplayBgMusic;

		[SerializeField] private AudioClip buttonClickSound;
		[SerializeField] private AudioClip popupSound;
		[SerializeField] private AudioClip levelCompleteSound;
		[SerializeField] private AudioClip levelFailSound;
		[SerializeField] private AudioClip gameStartSound;
		[SerializeField] private AudioClip playerMoveSound;
		[SerializeField] private AudioClip targetHitSound;

		private int currIndex									= -1;

		void Awake()
		{
			instance											= this;
			DontDestroyOnLoad (this.gameObject);
		}

		void Start () {			
			ResetAllVolumes ();
		}

		/// <summary>
		/// Maps a SoundState to its clip; a state without a case plays nothing.
		/// </summary>
		public void PlaySound(SoundState newSoundState)
		{
			switch (newSoundState) 
			{
			case SoundState.ButtonClickSound:
					{
						PlayOneShot(GetSoundSource(), buttonClickSound);
						break;
					}
				
				case SoundState.PopupSound:
					{
						PlayOneShot (GetSoundSource (), popupSound);
						break;
					}
				case SoundState.LevelComplete:
					{
						PlayOneShot (GetSoundSource (), levelCompleteSound);
						break;
					}
				case SoundState.LevelFail:
					{
						PlayOneShot (GetSoundSource (), levelFailSound);
						break;
					}
				case SoundState.PlayerMove:
					{
						PlayOneShot (GetSoundSource (), playerMoveSound);
						break;
					}
				case SoundState.TargetHit:
					{
						PlayOneShot (GetSoundSource (), targetHitSound);
						break;
					}
				case SoundState.GameStart:
					{
						PlayOneShot (GetSoundSource (), gameStartSound);
						break;
					}

			}
		}


		public void PlayOneShotSound(AudioClip soundAudioClip, float soundPitch = 1)
		{
			PlayOneShot (GetSoundSource (), soundAudioClip, soundPitch);
		}

		/// <summary>
		/// Only MainMenu and GamePlay change the music; in any other state the current clip and
		/// volume stay as they are. Gameplay music runs at 0.3 of the saved volume, so 0.8 becomes
		/// 0.24.
		/// </summary>
		public void PlayMusic()
		{
			switch (GameManager.instance.CurrGameState) 
			{
				case GameState.MainMenu:
					{
						UpdateMusicVolume(UserPrefs.musicVolume);
						UpdateClipOnSource(musicSource, mainMenuBgMusic);
						break;
					}
				
				case GameState.GamePlay:
					{
						UpdateMusicVolume(0.3f * UserPrefs.musicVolume);
						UpdateClipOnSource(musicSource, gameplayBgMusic);
						break;
					}
			}
		}

		private void UpdateClipOnSource(AudioSource onAudioSource, AudioClip newClip)
		{
			// Assigns the clip only when it differs and starts the source only when it is stopped,
			// so re-entering the same state keeps the track going instead of restarting it.
			if (onAudioSource) {
				if (onAudioSource.clip != newClip) {
					onAudioSource.clip						= newClip;
				}

				if (!onAudioSource.isPlaying) {
					onAudioSource.Play ();
				}
			}
		}

		private void PlayOneShot(AudioSource onAudioSource, AudioClip newClip, float sourcePitch = 1)
		{
			if (onAudioSource) {
				// The pitch stays on that source for later sounds; PlaySound passes the default 1,
				// which resets it.
				onAudioSource.pitch								= sourcePitch;
				onAudioSource.PlayOneShot (newClip);
			}
		}

		public void ResetAllVolumes()
		{
			UpdateMusicVolume (UserPrefs.musicVolume);
			UpdateSoundVolume (UserPrefs.soundVolume);
		}

		public void UpdateAllVolumes(float newValue)
		{
			UpdateMusicVolume (newValue);
			UpdateSoundVolume (newValue);
		}

		public void UpdateMusicVolume(float newValue)
		{
			if (musicSource) {
				musicSource.volume							= Mathf.Clamp01 (newValue);
			}
		}

		public void UpdateSoundVolume(float newValue)
		{
			for (int i = 0; i < soundSources.Length; i++) {
				if (soundSources [i]) {
					soundSources [i].volume					= Mathf.Clamp01 (newValue);
				}
			}
		}

		private AudioSource GetSoundSource()
		{
			// Round-robin over the pool. Starting from -1, the first call picks 0, so three
			// sources give 0, 1, 2, 0.
			currIndex										= (++currIndex) % soundSources.Length;
			return soundSources [currIndex];
		}
	}
}
