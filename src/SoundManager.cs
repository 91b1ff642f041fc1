/*
 * Plays background loops and one-shot sounds from a pool of AudioSource children that grows on
 * demand. Each play pops a source and records an AudioState entry for it. Update, once a frame,
 * fades looping entries in and out and returns sources to the pool, either when a fade-out ends or
 * when a one-shot has had its clip length plus one second. Named entry points load clips through
 * ResourceManager and play them in the load callback, with _bgMusics tracking which music names
 * are requested or playing. One-shots of the same clip are throttled by a per-clip timestamp, and
 * a counter keeps the global listener paused.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// 声源类型，一些常用的声源会做复用减少查找
/// </summary>
public class SoundManager : MonoSingleton<SoundManager>
{

    /// <summary>
    /// Picks which field DoPlayNarrator stores the played source in; heroSource is the one
    /// NowIsSoundPlaying checks.
    /// </summary>
    public enum ESourcePointType
    {
        None,  // 一般来自场景(背景音，特效音)
        heroSource, // 来自英雄(攻击，技能)
    }


    /// <summary>
    /// The listener stays paused while this is above zero.
    /// </summary>
    int muteCounter;

    /// <summary>
    /// Assigned by DoPlayNarrator for None-type sounds: the source of the latest one, or null if
    /// that play was throttled.
    /// </summary>
    private AudioSource mMainAudioSource;   // 主播放器(背景音)
    
    private AudioListener mListener;    // 预制体里已经带了一个监听器(场景里只能有一个)

    /// <summary>
    /// Assigned the same way for hero sounds; NowIsSoundPlaying reads it.
    /// </summary>
    private AudioSource mHeroSourcePoint;   // 英雄声源


    public SoundManager()
    {
    }

    /// <summary>
    /// Resets the mute nesting and pre-fills the pool with _initCount (10) sources; RequireFromPool
    /// also grows the pool by four whenever it runs dry.
    /// </summary>
    public void Initialize()
    {
        muteCounter = 0;

        AddPool(_initCount); // add pool
    }

   
    /// <summary>
    /// Each source sits inactive and does not auto-play. Names use the stack size at creation, so
    /// they can repeat after pops; e.g. a stack of 3 gives "audio3".
    /// </summary>
    void AddPool(int count)
    {
        for (int i = 0; i < count; i++)
        {
            GameObject aGameObject = new GameObject("audio" + _soundSource.Count.ToString());

            aGameObject.SetActive(false);
            aGameObject.transform.parent = transform;
            AudioSource aAudioSource = aGameObject.AddComponent<AudioSource>();
            aAudioSource.playOnAwake = false;
            _soundSource.Push(aAudioSource);
        }
    }

    #region audio control
    /// <summary>
    /// Nested pause: each increment needs a matching decrement. For example, two increments
    /// followed by one decrement leave the counter at 1 and all audio paused.
    /// </summary>
    public void IncrementMuteCounter()
    {
        muteCounter++;
        if (muteCounter > 0)
        {
            AudioListener.pause = true;
        }
    }

    /// <summary>
    /// Unpauses at zero or below; extra decrements push it negative, so from -1 the next increment
    /// reaches 0 and does not pause.
    /// </summary>
    public void DecrementMuteCounter()
    {
        muteCounter--;
        if (muteCounter <= 0)
        {
            AudioListener.pause = false;
        }
    }

    /// <summary>
    /// Starts a looping source that Update fades from 0 up to item.volume over fadeTime seconds.
    /// </summary>
    public void PlayLoop(AudioItem audioItem, float fadeTime)
    {
        if (audioItem == null || audioItem.clip == null)
        {
            return;
        }
        DoPlayLoop(audioItem, fadeTime);
    }

    public void PlayNarrator(AudioItem audioItem, ESourcePointType type = ESourcePointType.None)
    {
        if (audioItem == null || audioItem.clip == null)
        {
            return;
        }
        DoPlayNarrator(audioItem, type);
    }

    /// <summary>
    /// The _musicVolume set here lasts only until Update's fade-in overwrites it with item.volume ×
    /// ratio.
    /// </summary>
    private void DoPlayLoop(AudioItem audioItem, float fadeTime)
    {
        AudioSource aAudioSource = RequireFromPool(audioItem, true, fadeTime);
        aAudioSource.clip = audioItem.clip;
        aAudioSource.volume = _musicVolume;
        aAudioSource.Play();
    }

    /// <summary>
    /// 各种旁白（语音，攻击音，技能音）
    /// </summary>
    /// <param name="audioItem"></param>
    /// <param name="type"></param>
    private void DoPlayNarrator(AudioItem audioItem,ESourcePointType type = ESourcePointType.None)
    {
        switch (type)
        {
            case ESourcePointType.None:
                mMainAudioSource =  DoPlayOnce(audioItem);
                break;
            case ESourcePointType.heroSource:
                mHeroSourcePoint = DoPlayOnce(audioItem);
                break;
        }
    }

    /// <summary>
    /// A clip replays only if more than minInterval seconds of real time have passed since its last
    /// accepted play; otherwise nothing plays and null returns. Example: minInterval 0.1, last play
    /// at 5.00, a call at 5.05 gives 0.05 ≤ 0.1 and is skipped. Items that share a clip share the
    /// timer.
    /// </summary>
    private AudioSource DoPlayOnce(AudioItem audioItem)
    {
        int i = FindKey(audioItem);
        AudioKey aKey = _audioKey[i];
        if (Time.realtimeSinceStartup - aKey.lastTime <= audioItem.minInterval)
        {
            return null;
        }
        aKey.lastTime = Time.realtimeSinceStartup;
        // AudioKey is a struct, so the changed copy must be written back or the new time is lost.
        _audioKey[i] = aKey;
        AudioSource aAudioSource = RequireFromPool(audioItem, false, 0f);
        // Volume comes from _soundVolume (0.5), not audioItem.volume; the default pitchRandom
        // gives pitch 1.
        aAudioSource.volume = _soundVolume * 1f;
        aAudioSource.pitch = UnityEngine.Random.Range(audioItem.pitchRandom.x, audioItem.pitchRandom.y);
        aAudioSource.PlayOneShot(audioItem.clip);
        // A zero pitch, possible only when the item's range includes 0, is logged with the clip
        // name.
        if (aAudioSource.pitch == 0f)
        {
            Debug.LogWarning("Pitch is zero:" + audioItem.clip.name);
        }

        return aAudioSource;
    }

    /// <summary>
    /// Every source handed out gets an AudioState entry, which is how Update later fades and
    /// reclaims it. Loops start fading in; one-shots start with no fade. An empty stack gets four
    /// new sources and the call retries, so a source is always returned.
    /// </summary>
    AudioSource RequireFromPool(AudioItem audioItem, bool isLoop, float fadeTime)
    {
        if (_soundSource.Count > 0)
        {
            AudioSource aAudioSource = _soundSource.Pop();
            aAudioSource.gameObject.SetActive(true);
            aAudioSource.loop = isLoop;
            AudioState aState = new AudioState()
            {
                audio = aAudioSource,
                stateTime = Time.realtimeSinceStartup,
                length = audioItem.clip.length,
                item = audioItem,
                isFadingIn = isLoop,
                isFadingOut = false,
                fadeTime = fadeTime
            };
            _audioState.Add(aState);
            return aAudioSource;
        }
        AddPool(4);
        return RequireFromPool(audioItem, isLoop, fadeTime);
    }

    public void StopAllLoopButBGM(float fadeTime)
    {
        DoStopAllLoopButBGM(fadeTime);
    }

    public void StopLoop(AudioItem audioItem, float fadeTime)
    {
        if (audioItem == null || audioItem.clip == null)
        {
            return;
        }
        DoStopLoop(audioItem, fadeTime);
    }

    /// <summary>
    /// Marks every tracked entry, music included, to fade out from its current volume. Update acts
    /// on the mark only for looping sources, so one-shots play to the end. With fadeTime 0, the
    /// next Update silences and reclaims the loops at once.
    /// </summary>
    private void DoStopAllLoopButBGM(float fadeTime)
    {
        for (int i = 0; i < _audioState.Count; i++)
        {
            AudioState aAudioState = _audioState[i];
            aAudioState.isFadingIn = false;
            aAudioState.isFadingOut = true;
            aAudioState.stateTime = Time.realtimeSinceStartup;
            aAudioState.fadeTime = fadeTime;
            aAudioState.fadeOutStartVolume = aAudioState.audio.volume;
            _audioState[i] = aAudioState;
        }

    }

    /// <summary>
    /// Matches by reference to the AudioItem instance passed to PlayLoop and fades only the first
    /// match.
    /// </summary>
    private void DoStopLoop(AudioItem audioItem, float fadeTime)
    {
        for (int i = 0; i < _audioState.Count; i++)
        {
            if ((_audioState[i].item == audioItem))
            {
                AudioState aAudioState = _audioState[i];
                aAudioState.isFadingIn = false;
                aAudioState.isFadingOut = true;
                aAudioState.stateTime = Time.realtimeSinceStartup;
                aAudioState.fadeTime = fadeTime;
                aAudioState.fadeOutStartVolume = aAudioState.audio.volume;
                _audioState[i] = aAudioState;
                break;
            }
        }
    }

    /// <summary>
    /// Matches item.name instead, as StopMusic needs; only the first entry with that name fades.
    /// </summary>
    private void DoStopLoop(string name, float fadeTime)
    {
        for (int i = 0; i < _audioState.Count; i++)
        {
            if ((_audioState[i].item.name == name))
            {
                AudioState aAudioState = _audioState[i];
                aAudioState.isFadingIn = false;
                aAudioState.isFadingOut = true;
                aAudioState.stateTime = Time.realtimeSinceStartup;
                aAudioState.fadeTime = fadeTime;
                aAudioState.fadeOutStartVolume = aAudioState.audio.volume;
                _audioState[i] = aAudioState;
                break;
            }
        }
    }

    /// <summary>
    /// Linear search by clip reference. An unseen clip gets a key with lastTime -1000, so its first
    /// play passes the throttle for any minInterval under 1000 s. Keys are never removed.
    /// </summary>
    int FindKey(AudioItem audioItem)
    {
        int aCount = _audioKey.Count;
        for (int i = 0; i < aCount; i++)
        {
            if (_audioKey[i].key == audioItem.clip)
            {
                return i;
            }
        }
        AudioKey aKey = new AudioKey();
        aKey.key = audioItem.clip;
        aKey.lastTime = -1000f;
        _audioKey.Add(aKey);
        return _audioKey.Count - 1;

    }

    /// <summary>
    /// i advances only when the entry stays, because RemoveAt shifts the next entry into slot i.
    /// </summary>
    void Update()
    {
        int i = 0;
        while (i < _audioState.Count)
        {
            AudioState state = _audioState[i];
            if (state.audio.loop)
            {
                if (state.isFadingIn)
                {
                    if (Time.realtimeSinceStartup - state.stateTime < state.fadeTime)
                    {
                        // Example: fadeTime 0.1, with 0.05 s elapsed, gives ratio 0.5; at
                        // item.volume 0.1 the volume is 0.05. A fadeTime of 0 goes straight to the
                        // else branch, so there is no division by zero.
                        float aRatio = (Time.realtimeSinceStartup - state.stateTime) / state.fadeTime;
                        state.audio.volume = state.item.volume * aRatio;
                    }
                    else
                    {
                        // From here the loop holds item.volume and stays untouched in the list
                        // until a stop marks it.
                        state.audio.volume = state.item.volume;
                        state.isFadingIn = false;
                    }
                    _audioState[i] = state;
                    i++;
                }
                else if (state.isFadingOut)
                {
                    if (Time.realtimeSinceStartup - state.stateTime < state.fadeTime)
                    {
                        // Falls linearly from the volume captured at the stop request; e.g. start
                        // 0.1, fadeTime 0.1 and 0.02 s elapsed give 0.08.
                        float aRatio = (Time.realtimeSinceStartup - state.stateTime) / state.fadeTime;
                        state.audio.volume = state.fadeOutStartVolume * (1f - aRatio);
                        _audioState[i] = state;
                        i++;
                    }
                    else
                    {
                        state.audio.volume = 0f;
                        state.isFadingOut = false;
                        state.audio.clip = null;
                        state.audio.gameObject.SetActive(false);
                        _soundSource.Push(state.audio);
                        _audioState.RemoveAt(i);
                    }
                }
                else
                {
                    i++;
                }
            }
            else
            {
                // Timed in real time from the play, so pitch changes and time spent paused do not
                // stretch it.
                if (Time.realtimeSinceStartup - state.stateTime > state.length + 1f)
                {
                    state.audio.clip = null;
                    state.audio.gameObject.SetActive(false);
                    _soundSource.Push(state.audio);
                    _audioState.RemoveAt(i);
                }
                else
                {
                    i++;
                }
            }

            
        }
    }
    /// <summary>
    /// If the cached listener is gone or CommonFunction.GetActive reports it inactive, takes the
    /// first active listener in the scene. Failing that, adds one to Camera.main or else to any
    /// camera found; with no camera, mListener stays null.
    /// </summary>
    public void FindAudioListener()
    {
        if (mListener == null || CommonFunction.GetActive(mListener) == false)
        {
            mListener = null;
            AudioListener[] listenrs = UnityEngine.Object.FindObjectsOfType(typeof(AudioListener)) as AudioListener[];
            if (listenrs != null)
            {
                for (int i = 0; i < listenrs.Length; ++i)
                {
                    if (CommonFunction.GetActive(listenrs[i]))
                    {
                        mListener = listenrs[i];
                        break;
                    }
                }
            }
            if (mListener == null)
            {
                Camera aCamera = Camera.main;
                if (aCamera == null)
                {
                    aCamera = UnityEngine.Object.FindObjectOfType(typeof(Camera)) as Camera;
                }
                if (aCamera != null)
                {
                    mListener = aCamera.gameObject.AddComponent<AudioListener>();
                }
            }
        }
    }

    
    #endregion



    #region Volume
    public void SetMusicVolume()
    {
    }
    public void SetSoundVolume()
    {
    }
    #endregion


    #region 播放器
    float _soundVolume = 0.5f;
    float _musicVolume = 0.1f;
    int _initCount = 10;

    Stack<AudioSource> _soundSource = new Stack<AudioSource>();
    List<AudioKey> _audioKey = new List<AudioKey>();

    List<AudioState> _audioState = new List<AudioState>();

    private bool _musicEnable = true;
    public bool MusicEnable
    {
        get
        {
            return _musicEnable;
        }
        set
        {
            // Acts only on a change: enabling replays currentMusic through PlyaerCurrentBG, and
            // disabling runs StopAllMusic.
            if (value != _musicEnable)
            {
                _musicEnable = value;
                if (_musicEnable)
                {
                    MonoSingleton<SoundManager>.Instance.PlyaerCurrentBG();
                }
                else
                {
                    MonoSingleton<SoundManager>.Instance.StopAllMusic();
                }
            }
        }
    }
    public bool SoundEnable = true;

    /// <summary>
    /// Music names requested or playing; a listed name blocks a second start, and StopMusic or
    /// StopAllMusic removes it.
    /// </summary>
    private List<string> _bgMusics = new List<string>();
    private string currentMusic = string.Empty;

    public void PlayerBG(string musicName)
    {
        // Stored even while music is disabled, so enabling MusicEnable can replay it.
        currentMusic = musicName;
        if (MusicEnable==false)
        {
            return;
        }
        if(_bgMusics.Contains(musicName))
        {
            return;
        }
        // Added before the clip loads, so repeat calls during the load return early.
        _bgMusics.Add(musicName);

        AudioItem item = new AudioItem();
        item.name = musicName;
        item.volume = _musicVolume;
        Singleton<ResourceManager>.Instance.RequestSound(musicName, gameObject, (clip) =>
        {
            item.clip = clip;
            // Other loops fade out over 0.1 s before the new track fades in over 0.01 s; the
            // list that StopAllMusic clears holds the new track again.
            MonoSingleton<SoundManager>.Instance.StopAllMusic();
            _bgMusics.Add(musicName);
            PlayLoop(item, 0.01f);
        }, true);
    }

    /// <summary>
    /// Unlike PlayerBG, this does not stop other music first, and it fades in over 0.1 s.
    /// </summary>
    public void PlyaerCurrentBG()
    {
        if (_bgMusics.Contains(currentMusic))
        {
            return;
        }
        _bgMusics.Add(currentMusic);
        // The loop fades in to the music volume, as in PlayerBG.
        AudioItem item = new AudioItem();
        item.name = currentMusic;
        item.volume = _musicVolume;
        Singleton<ResourceManager>.Instance.RequestSound(currentMusic, gameObject, (clip) =>
        {
            item.clip = clip;
            PlayLoop(item,0.1f);
        }, true);
    }

    /// <summary>
    /// Loads the clip by name and plays it as a one-shot; the item's default volume of 0.3 goes
    /// unused because DoPlayOnce applies _soundVolume.
    /// </summary>
    public void PlayerSound(string soundName, ESourcePointType type = ESourcePointType.None)
    {
        if (SoundEnable == false)
        {
            return;

        }
        AudioItem item = new AudioItem();
        item.name = soundName;
        Singleton<ResourceManager>.Instance.RequestSound(soundName, gameObject, (clip) =>
        {
            item.clip = clip;
            PlayNarrator(item,type);
        }, true);
    }

    /// <summary>
    /// Skips loading; a null clip is dropped by PlayNarrator.
    /// </summary>
    public void PlayerSound(AudioClip clip, ESourcePointType type = ESourcePointType.None)
    {
        if(SoundEnable == false)
        {
            return;
        }

        AudioItem item = new AudioItem();
        item.name = "TempClip";
        item.clip = clip;
        PlayNarrator(item, type);
    }

    public void StopSound()
    {

    }

    /// <summary>
    /// Unknown names are ignored; otherwise the first entry with that name fades out over 0.1 s.
    /// </summary>
    public void StopMusic(string musicName)
    {
        if (!_bgMusics.Contains(musicName))
        {
            return;
        }
        DoStopLoop(musicName, 0.1f);
        _bgMusics.Remove(musicName);
    }

    public void StopAllMusic()
    {
        DoStopAllLoopButBGM(0.1f);
        _bgMusics.Clear();
    }

    /// <summary>
    /// False when no hero source was stored or when the latest hero play was throttled.
    /// </summary>
    public bool NowIsSoundPlaying()
    {
        if (mHeroSourcePoint == null)
        {
            return false;
        }
            return mHeroSourcePoint.isPlaying;
    }
    #endregion

    #region datastruct
    private struct AudioKey
    {
        public AudioClip key;
        public float lastTime;
    }

    /// <summary>
    /// One entry per source handed out. stateTime marks when playback or the current fade began,
    /// and length is used for one-shot release. Entries are structs, so they are copied on read and
    /// must be written back after changes.
    /// </summary>
    private struct AudioState
    {
        public AudioSource audio;
        public float stateTime;
        public float length;
        public bool isFadingIn;
        public bool isFadingOut;
        public float fadeTime;
        public float fadeOutStartVolume;
        public AudioItem item;
    }

    #endregion
}
