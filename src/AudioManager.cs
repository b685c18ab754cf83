/*
 * Loads clips from Resources and plays them by name: background music on one looping source, and
 * sound effects on a pool of AudioSources on this GameObject that grows whenever every pooled
 * source is busy. Awake has to run before PlaySFX or BGMPlay, because it builds the name-to-clip
 * dictionary and picks the BGM source. That source comes from the main camera, or is added here if
 * the camera has none. Every 15 seconds a random clip from RandomAudioClip plays, but only while
 * gameManager.gameState is Battle. The dictionary and sources are static, so a second Awake
 * replaces them for every instance.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : MangerBase
{
    public AudioClip[] AudioClipArray;
    public AudioClip[] RandomClipArray;
    static Dictionary<string, AudioClip> _DicAudio;
    static AudioSource audioBGM;
    static AudioSource[] audioSources;
    //公共字段存取BGM和SFX 的volume
    public float bgVolume = 1.0f;     //bg = background 背景
    public float sfxVolume = 1.0f;    //sfx = soundEffects 特效音



    public void LoadAudioClip()
    {
        AudioClipArray = Resources.LoadAll<AudioClip>("AudioClip");
        RandomClipArray = Resources.LoadAll<AudioClip>("RandomAudioClip");
    }

    void Awake()
    {
        //访问AudioClipArray将环境中的所有的音乐加载进字典
        LoadAudioClip();
        _DicAudio = new Dictionary<string, AudioClip>();
        //将AudioClipArray中的每个audioClip都添加进字典中
        foreach(AudioClip audioclip in AudioClipArray)
        {
            // Dictionary.Add throws if two clips in Resources/AudioClip share a name, and the rest
            // of Awake would then not run.
            _DicAudio.Add(audioclip.name, audioclip);
        }

        //获得和声音相关的组件(原理：通过camera.main来得到场景中存在的挂载camera组件的主游戏对象)
        audioBGM = Camera.main.GetComponent<AudioSource>();
        //BGM的AudioSource
        //获得有多少个音效声源的时候，会获得新加的组件 下面这行防止获取到新加的组件,因为是写在前面，因此会补充在后面
        if (audioBGM == null)
        {
            audioBGM = gameObject.AddComponent<AudioSource>();
        }
        //SFX的AudioSource
        audioSources = GetComponents<AudioSource>();
        // The method is found by its string name; the first call comes after 15 seconds, then one
        // every 15 seconds.
        InvokeRepeating("PlayRandomSFX", 15, 15);
    }

    public void PlaySFX(string acName)
    {
        // Names that are not in the dictionary are ignored without any message.
        if (_DicAudio.ContainsKey(acName)&& !string.IsNullOrEmpty(acName))
        {
            AudioClip ac = _DicAudio[acName];
            PlaySFX(ac);
        }
    }


    //随机爆炸声
    public void PlayRandomSFX()
    {
        if (gameManager.gameState != GameState.Battle)
        {
            return;
        }
        // The integer overload excludes the upper bound, so with 3 clips randomNum is 0, 1 or 2.
        int randomNum = Random.Range(0, RandomClipArray.Length);
        AudioClip ac = RandomClipArray[randomNum];
        PlaySFX(ac);
    }


    //原理：遍历当前的音源序列，只有当到有一个不发声的时候才发声
    //添加：当都处于发声的时候，创建新的audioSource来发生新的音乐
    void PlaySFX(AudioClip ac)
    {
        if (ac)
        {
            // The array is re-read on each call so that sources added by earlier calls join the
            // pool. The pool never shrinks.
            audioSources = gameObject.GetComponents<AudioSource>();
            // The loop starts at 1, so index 0 of this object's sources is never used for effects.
            for (int i = 1; i < audioSources.Length; i++)//0为BGMPlay
            {
                if (!audioSources[i].isPlaying)
                {
                    audioSources[i].loop = false;
                    audioSources[i].clip = ac;
                    //同步音量
                    audioSources[i].volume = sfxVolume;
                    //使其播放
                    audioSources[i].Play();
                    return;
                }
            }

            //若以上条件都不满足，则创建新的
            AudioSource audiosource = gameObject.AddComponent<AudioSource>();
            //设置AudioSource
            audiosource.loop = false;
            // The new source stays on the GameObject and is reused by later calls once it is idle.
            audiosource.clip = ac;
            //同步音量
            audiosource.volume = sfxVolume;
            //使其播放
            audiosource.Play();
        }
    }


    public void BGMPlay(string acName)
    {
        if (_DicAudio.ContainsKey(acName) && !string.IsNullOrEmpty(acName))
        {
            AudioClip ac = _DicAudio[acName];
            PlayBGM(ac);
        }
    }

    void PlayBGM(AudioClip ac)
    {
        if (ac)
        {
            audioBGM.clip = ac;
            audioBGM.loop = true;
            audioBGM.volume = bgVolume;
            audioBGM.Play();
        }
    }

    public void StopBGMPlay()
    {
        audioBGM.Stop();
    }
    //原理：直接动态调整SSource的inspector设置的volume大小
    public void SetBGVolume(float value)
    {
        audioBGM.volume = value;
        // Storing the value also makes later PlayBGM calls use it.
        bgVolume = value;
    }
    public void SetSFXVolume(float value)
    {
        //设置SFX时要改变多个sound！
        foreach (AudioSource ass in audioSources)
        {
            // The BGM source may be among them; it keeps bgVolume.
            if (ass != audioBGM)
            {
                // Sources created since the array was last read are skipped here. They still get
                // sfxVolume the next time PlaySFX assigns them a clip.
                ass.volume = value;
            }
        }
        sfxVolume = value;
    }
}
