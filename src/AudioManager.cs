// No sound is played: it only keeps what would be playing.
using UnityEngine;

/// <summary>
/// 音频管理: sound effects and the background music.
/// </summary>
public class AudioManager : MonoSingletonBase<AudioManager>
{
    /// <summary>
    /// 最后播放的音效.
    /// </summary>
    public SoundName LastSound { get; private set; }

    /// <summary>
    /// 当前背景音乐.
    /// </summary>
    public MusicName CurrentMusic { get; private set; }

    /// <summary>
    /// 背景音乐是否暂停.
    /// </summary>
    public bool IsMusicPaused { get; private set; }

    public void PlaySound(SoundName soundName)
    {
        LastSound = soundName;
    }

    /// <summary>
    /// 播放背景音乐: it replaces the current music and ends a pause.
    /// </summary>
    public void PlayMusic(MusicName musicName)
    {
        CurrentMusic = musicName;
        IsMusicPaused = false;
    }

    public void PauseMusic()
    {
        IsMusicPaused = true;
    }
}
