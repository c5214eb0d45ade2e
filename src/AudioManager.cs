/*
 * Plays background music and one-shot sound effects by integer id, loading each clip from
 * Resources on first use and caching it. Awake builds the id-to-path table, adds a dedicated music
 * AudioSource and reads saved volumes from PlayerPrefs, so it must run before any Play call. A
 * sound effect takes an AudioSource from an idle list and moves it to an in-use list. A coroutine
 * returns that source once playback stops, then runs the caller's callback. Volume changes are
 * pushed to every pooled source and written back to PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : MonoSingleton<AudioManager>
{
    // 音乐播放地址
    private Dictionary<int, string> audioPathDict;
    // 背景音乐音源
    private AudioSource musicAudioSource;
    // 无用的音效播放音源
    private List<AudioSource> unusedSoundAudioSourceList;
    // 正在使用的音效播放音源
    private List<AudioSource> usedSoundAudioSourceList;
    // 音频字典
    private Dictionary<int, AudioClip> audioClipDict;

    // 音乐播放音量保存预设的字段（PlayerPrefabs）
    private string musicVolumePrefs = "MusicVolume";
    // 音效播放音量保存预设的字段（PlayerPrefabs）
    private string soundVolumePrefs = "SoundVolume";

    /// <summary>
    /// Loaded in Awake, defaulting to 1 when nothing is saved, and changed only through
    /// ChangeMusicVolume.
    /// </summary>
    public float musicVolume { get; private set; }
    public float soundVolume { get; private set; }
    // 播放音效结束后回收缓存池的最大数量
    private int poolCount = 3;

    /// <summary>
    /// Reaches the music source only when ChangePitch is called; assigning this field alone changes
    /// nothing audible.
    /// </summary>
    public float Pitch = 1.0f;
    void Awake()
    {
        // Ids 1-5 are music tracks and 10-29 are sound effects, with paths relative to a Resources
        // folder; an id missing here makes GetAudioClip return null.
        audioPathDict = new Dictionary<int, string>()
        {
            // 背景音乐
            {1,"AudioClips/music/start"},
            {2,"AudioClips/music/main"},
            {3,"AudioClips/music/boss"},
            {4,"AudioClips/music/fireup"},
            {5,"AudioClips/music/HappyEnding"},
            // 按钮音效
            {10,"AudioClips/sound/click"},
            {11,"AudioClips/sound/continue"},
            {12,"AudioClips/sound/colorball"},
            {13,"AudioClips/sound/shield"},
            {14,"AudioClips/sound/clock"},
            {15,"AudioClips/sound/blackball" },
            {16,"AudioClips/sound/speedball" },
            {17,"AudioClips/sound/smoke" },
            {18,"AudioClips/sound/hitball" },
            {19,"AudioClips/sound/flash" },
            {20,"AudioClips/sound/freeze" },
            {21,"AudioClips/sound/doubleball" },
            {22,"AudioClips/sound/flash_halo" },
            {23,"AudioClips/sound/freeze_hal0" },
            {24,"AudioClips/sound/gameover" },
            {25,"AudioClips/sound/levelup" },
            {26,"AudioClips/sound/LevelS" },
            {27,"AudioClips/sound/Laser" },
            {28,"AudioClips/sound/Bullet" },
            {29,"AudioClips/sound/UI02" },
        };

        // 初始化变量
        musicAudioSource = gameObject.AddComponent<AudioSource>();
        // These two lists form the sound pool, and sources are moved between them by UnusedToUsed
        // and UsedToUnused.
        unusedSoundAudioSourceList = new List<AudioSource>();
        usedSoundAudioSourceList = new List<AudioSource>();
        audioClipDict = new Dictionary<int, AudioClip>();

        //初始化音量
        if (PlayerPrefs.HasKey(musicVolumePrefs))
        {
            musicVolume = PlayerPrefs.GetFloat(musicVolumePrefs);
        }
        else
        {
            musicVolume = 1;
        }
        if (PlayerPrefs.HasKey(soundVolumePrefs))
        {
            soundVolume = PlayerPrefs.GetFloat(soundVolumePrefs);
        }
        else
        {
            soundVolume = 1;
        }
    }
    // 播放音乐
    public void PlayMusic(int id, bool loop = true)
    {
        // GetAudioClip caches the clip, so replaying an id skips Resources.Load; LoadAudioData
        // requests the sample data before Play.
        musicAudioSource.clip = GetAudioClip(id);
        musicAudioSource.clip.LoadAudioData();
        musicAudioSource.loop = loop;
        musicAudioSource.volume = musicVolume;
        musicAudioSource.Play();
    }
    public void StopMusic()
    {
        musicAudioSource.Stop();
    }

    /// <summary>
    /// Copies the public Pitch field onto the music source only; sound effect sources keep their
    /// own pitch.
    /// </summary>
    public void ChangePitch()
    {
        musicAudioSource.pitch = Pitch;
    }

    // 播放音效
    public void PlaySound(int id, System.Action action = null)
    {
        // Reuse branch: it takes the first idle source, which keeps the volume and loop it was
        // given when created or by the last ChangeSoundVolume.
        if (unusedSoundAudioSourceList.Count != 0)
        {
            AudioSource audioSource = UnusedToUsed();

            audioSource.clip = GetAudioClip(id);
            audioSource.clip.LoadAudioData();
            audioSource.Play();
            StartCoroutine(WaitPlayEnd(audioSource, action));
        }
        else
        {
            // The pool is empty here, so AddAudioSource creates a new component on the idle list
            // and UnusedToUsed immediately moves it to the in-use list.
            AddAudioSource();
            AudioSource audioSource = UnusedToUsed();
            audioSource.clip = GetAudioClip(id);
            audioSource.clip.LoadAudioData();
            audioSource.volume = soundVolume;
            audioSource.loop = false;
            audioSource.Play();
            StartCoroutine(WaitPlayEnd(audioSource, action));
        }
    }

    /// <summary>
    /// PlayClipAtPoint creates its own temporary source, so this call uses neither the pool, a
    /// callback nor soundVolume.
    /// </summary>
    public void Play3dSound(int id, Vector3 position)
    {
        AudioClip audio = GetAudioClip(id);
        AudioSource.PlayClipAtPoint(audio, position);
    }

    /// <summary>
    /// WaitUntil polls isPlaying each frame; the source returns to the pool before the callback
    /// runs, so a callback that plays another sound can reuse it.
    /// </summary>
    private IEnumerator WaitPlayEnd(AudioSource audioSource, System.Action action)
    {
        // 等待播放完成
        yield return new WaitUntil(() => { return !audioSource.isPlaying; });
        // 回收音源
        UsedToUnused(audioSource);
        // 播放完成执行回调
        if (action != null) action();
    }

    // 获取音频
    private AudioClip GetAudioClip(int id)
    {
        //判断音频字典中是否存在对应Id的项，不存在则添加该项
        if (!audioClipDict.ContainsKey(id))
        {
            // Unknown ids return null and nothing is cached for them.
            if (!audioPathDict.ContainsKey(id))
            {
                return null;
            }
            //通过音频Id索引音频资源地址
            AudioClip clip = Resources.Load(audioPathDict[id]) as AudioClip;

            // The result of Resources.Load is cached even when the cast yields null, so a failed
            // path is not loaded again.
            audioClipDict.Add(id, clip);
        }
        return audioClipDict[id];

    }
    // 添加音源
    private AudioSource AddAudioSource()
    {
        // If an idle source exists it is moved to in-use and returned instead of adding a new
        // component.
        if (unusedSoundAudioSourceList.Count != 0)
        {
            return UnusedToUsed();
        }
        AudioSource audioSource = gameObject.AddComponent<AudioSource>();
        unusedSoundAudioSourceList.Add(audioSource);
        return audioSource;
    }

    // 无用的音源池转为正在使用的音源池
    private AudioSource UnusedToUsed()
    {
        // Takes from the front of the idle list and throws on an empty list, so callers check or
        // fill the list first.
        AudioSource audioSource = unusedSoundAudioSourceList[0];
        unusedSoundAudioSourceList.RemoveAt(0);
        usedSoundAudioSourceList.Add(audioSource);
        return audioSource;
    }

    // 正在使用的音源池转为无用音源池
    private void UsedToUnused(AudioSource audioSource)
    {
        if (usedSoundAudioSourceList.Contains(audioSource))
        {
            usedSoundAudioSourceList.Remove(audioSource);
        }
        // Caps idle sources at poolCount: if five overlapping sounds finish, the first three
        // sources stay pooled and the last two components are destroyed.
        if (unusedSoundAudioSourceList.Count >= poolCount)
        {
            Destroy(audioSource);
        }
        else if (audioSource != null && !unusedSoundAudioSourceList.Contains(audioSource))
        {
            unusedSoundAudioSourceList.Add(audioSource);
        }
    }

    // 改变播放音量（背景音）
    public void ChangeMusicVolume(float volume)
    {
        // Updates the live music source and stores the value under MusicVolume so the next Awake
        // restores it.
        musicVolume = volume;
        musicAudioSource.volume = volume;
        PlayerPrefs.SetFloat(musicVolumePrefs, volume);
    }
    // 改变播放音量（效果音）
    public void ChangeSoundVolume(float volume)
    {
        soundVolume = volume;
        // Both idle and playing sources are updated, so sounds already in progress change volume
        // at once.
        for (int i = 0; i < unusedSoundAudioSourceList.Count; i++)
        {
            unusedSoundAudioSourceList[i].volume = volume;
        }
        for (int i = 0; i < usedSoundAudioSourceList.Count; i++)
        {
            usedSoundAudioSourceList[i].volume = volume;
        }
        PlayerPrefs.SetFloat(soundVolumePrefs, volume);
    }
}
