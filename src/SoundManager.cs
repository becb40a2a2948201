/*
 * Plays background music and sound effects on AudioSources added to one persistent GameObject. Two
 * music sources handle cross-fading, and five effect sources serve as a pool. PlayMusic either
 * switches music at once or starts a fade that DoUpdate advances each time it runs, using the
 * mMusicDurning flag and mMusicVolume target they share. PauseSound records what was playing in
 * mPauses, so StopPauseSound can call Play on exactly those sources.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : SingletonBehaviour<SoundManager>
{
    public GameObject mSound;
    public List<AudioSource> mMusics = new List<AudioSource>();
    public List<AudioSource> mSounds = new List<AudioSource>();
    protected List<AudioSource> mPauses = new List<AudioSource>();

    /// <summary>
    /// True while a fade is in progress; DoUpdate does nothing otherwise.
    /// </summary>
    private bool mMusicDurning = false;
    /// <summary>
    /// Volume the incoming music fades up to.
    /// </summary>
    private float mMusicVolume;

    protected override void DoInit()
    {
        mSound = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.plug, "prefab/", "sound", true);
        // Keeps the audio object and its sources across scene loads.
        DontDestroyOnLoad(mSound);

        // Index 0 holds the current music and index 1 the music being faded out.
        mMusics.Add(mSound.AddComponent<AudioSource>());
        mMusics.Add(mSound.AddComponent<AudioSource>());

        mSounds.Add(mSound.AddComponent<AudioSource>());
        mSounds.Add(mSound.AddComponent<AudioSource>());
        mSounds.Add(mSound.AddComponent<AudioSource>());
        mSounds.Add(mSound.AddComponent<AudioSource>());
        mSounds.Add(mSound.AddComponent<AudioSource>());
    }

    /// <summary>
    /// 播放背景音乐
    /// </summary>
    /// <param name="source">来源</param>
    /// <param name="name">背景音乐名称</param>
    /// <param name="loop">是否循环</param>
    /// <param name="volume">音量</param>
    /// <param name="durn">是否渐变</param>
    /// <param name="package_resource">包内资源加载 默认会从外部加载</param>
    public void PlayMusic(ResourceSource source, string name, bool loop = true, float volume = 1f, bool durn = true, bool package_resource = false)
    {
        AudioClip audioClip = SingletonBehaviour<ResourceManager>.Instance.GetResource<AudioClip>(source, "audio/", name, package_resource);
        if (audioClip == null)
        {
            Debug.LogError("music:" + name + " is null");
            return;
        }
        // Without fading, both music sources stop and the clip starts on index 0 at the requested
        // volume. Clearing mMusicDurning also cancels any fade underway.
        if (!durn)
        {
            mMusics[0].Stop();
            mMusics[1].Stop();
            mMusics[0].clip = audioClip;
            mMusics[0].loop = loop;
            mMusics[0].volume = volume;
            mMusics[0].Play();
            mMusicDurning = false;
            return;
        }

        // Swapping moves the previous music to index 1, so DoUpdate fades it out while the new
        // clip on index 0 rises from zero.
        var temp = mMusics[0];
        mMusics[0] = mMusics[1];
        mMusics[1] = temp;
        mMusics[0].clip = audioClip;
        mMusics[0].loop = loop;
        mMusics[0].volume = 0f;
        mMusics[0].Play();
        mMusicDurning = true;
        mMusicVolume = volume;
    }

    /// <summary>
    /// 播放音效
    /// </summary>
    /// <param name="source">来源</param>
    /// <param name="name">音效名称</param>
    /// <param name="loop">是否循环</param>
    /// <param name="volume">音量</param>
    /// <param name="delay">延时</param>
    /// <param name="package_resource">包内资源加载 默认会从外部加载</param>
    public void PlaySound(ResourceSource source, string name, bool loop = false, float volume = 1f, float delay = 0f, bool package_resource = false, float pitch = 1f)
    {
        AudioClip audioClip = SingletonBehaviour<ResourceManager>.Instance.GetResource<AudioClip>(source, "audio/", name, package_resource);
        if (audioClip == null)
        {
            Debug.LogError("Sound:" + name + " is null");
            return;
        }

        // Takes the first idle source. When all five are busy, the effect on index 0 is cut off
        // and replaced.
        AudioSource audio = mSounds.Find(x => !x.isPlaying);

        if (audio == null)
        {
            audio = mSounds[0];
        }

        audio.clip = audioClip;
        audio.loop = loop;
        audio.volume = volume;
        audio.pitch = pitch;
        // A delay of exactly zero plays at once; any other value goes through PlayDelayed.
        if (delay == 0)
        {
            audio.Play();
        }
        else
        {
            audio.PlayDelayed(delay);
        }
    }

    /// <summary>
    /// 停止音乐
    /// </summary>
    /// <param name="name">音乐名称</param>
    public void StopMusic(string name)
    {
        // Only the first matching source is stopped, checking index 0 before index 1.
        if (mMusics[0] != null && mMusics[0].isPlaying && mMusics[0].clip != null && mMusics[0].clip.name.Equals(name))
        {
            mMusics[0].Stop();
        }
        else if (mMusics[1] != null && mMusics[1].isPlaying && mMusics[1].clip != null && mMusics[1].clip.name.Equals(name))
        {
            mMusics[1].Stop();
        }
    }

    /// <summary>
    /// 停止音效
    /// </summary>
    /// <param name="name">音效名称</param>
    public void StopSound(string name)
    {
        for (int i = 0; i < mSounds.Count; i++)
        {
            // Stops only the first playing source with this clip name, even if several are playing
            // it.
            if (mSounds[i].isPlaying && mSounds[i].clip != null && mSounds[i].clip.name.Equals(name))
            {
                mSounds[i].Stop();
                return;
            }
        }
    }

    public void PauseSound()
    {
        // Clearing first means a second PauseSound before StopPauseSound records nothing, since
        // paused sources no longer report isPlaying.
        mPauses.Clear();
        for (int i = 0; i < mMusics.Count; i++)
        {
            if (mMusics[i].isPlaying)
            {
                mPauses.Add(mMusics[i]);
                mMusics[i].Pause();
            }
        }
        for (int i = 0; i < mSounds.Count; i++)
        {
            if (mSounds[i].isPlaying)
            {
                mPauses.Add(mSounds[i]);
                mSounds[i].Pause();
            }
        }
    }
    public void StopPauseSound()
    {
        for (int i = 0; i < mPauses.Count; i++)
        {
            mPauses[i].Play();
        }
        mPauses.Clear();
    }

    protected override void DoUpdate(float delta)
    {
        if (!mMusicDurning)
        {
            return;
        }
        // Each call moves index 0 up and index 1 down by delta. Example: with a target of 0.5, an
        // outgoing volume of 1 and a delta of 0.1, index 0 reaches 0.5 after 5 calls and index 1
        // reaches 0 after 10, so the fade ends on the tenth call.
        mMusics[0].volume = Mathf.Clamp(mMusics[0].volume + delta, 0f, mMusicVolume);
        mMusics[1].volume = Mathf.Clamp01(mMusics[1].volume - delta);
        // The fade ends only when both limits are met; then the old music is stopped.
        if (mMusics[0].volume >= mMusicVolume && mMusics[1].volume <= 0f)
        {
            mMusics[1].Stop();
            mMusicDurning = false;
        }
    }
}
