/*
 * Persistent audio hub that plays effects through a non-looping one-shot source and music through
 * a looping background source. Awake keeps only the first instance, applies the serialized volume,
 * and ties each source's mute flag to the GameInfo sound and music settings, both at start and on
 * later changes. Music methods swap the background clip, while effect methods fire one-shots, some
 * chosen at random from serialized clip lists.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake. Other components reach the manager through this field.
    /// </summary>
    public static SoundManager Instance;
    [SerializeField] private AudioSource playOneShotAudio;
    [SerializeField] private AudioSource backgroundAudio;
    
    [SerializeField] private List<AudioClip> enemyDeadClips;
    [SerializeField] private List<AudioClip> playerDeadClips;
    [SerializeField] private AudioClip mainMenuBackgroundClip;
    [SerializeField] private AudioClip spinBackgroundClip;
    [SerializeField] private AudioClip fightEnemiesBackgroundClip;
    [SerializeField] private AudioClip bossFightBackgroundClip;
    [SerializeField] private AudioClip clickSound;
    [SerializeField] private List<AudioClip> bossDeadClips;
    
    [Header("Spin")]
    [SerializeField] private AudioClip spinTachTach;
    [SerializeField] private AudioClip luckyAgain;
    [SerializeField] private AudioClip winSpin;
    
    [Header("Win-Lose")]
    [SerializeField] private AudioClip winGame;
    [SerializeField] private AudioClip loseGame;
    
    [Header("Boss")]
    [SerializeField] private List<AudioClip> boss01AttackClips;
    
    [Header("Boss")]
    [SerializeField] private List<AudioClip> boss02AttackClips;
    [SerializeField] private AudioClip boss01AttackSpecialClip;
    [SerializeField] private AudioClip boss02AttackSpecialClip;
    [SerializeField] private AudioClip readyGoClip;
    [SerializeField] private AudioClip boss01Appear;
    [SerializeField] private AudioClip boss02Appear;
    [SerializeField] private AudioClip boss2Hahah;

    [Header("Auditions ^-^")]
    [SerializeField] private AudioClip waveTapCorrect;
    [Header("Auditions ^-^")]
    [SerializeField] private AudioClip waveTapFail;
    [Header("Auditions ^-^")]
    [SerializeField] private AudioClip waveQuickly;
    [Header("Auditions ^-^")]
    [SerializeField] private AudioClip wave1Good;
    [Header("Auditions ^-^")]
    [SerializeField] private AudioClip wave2Nice;
    [Header("Auditions ^-^")]
    [SerializeField] private AudioClip wave3Impressive;
    [SerializeField] private AudioClip playerDanhHutTayKhong;
    [SerializeField] private AudioClip playerDanhHutVuKhi;
    
    /// <summary>
    /// Applied to the one-shot source once in Awake, so changing it afterwards has no effect on the
    /// running instance.
    /// </summary>
    [SerializeField, Range(0f, 1)]
    private float Volume = 1;

    internal  void PlayClickSound()
	{
        // PlayOneShot's volume scales the source volume, so 1 plays at the serialized Volume.
        playOneShotAudio.PlayOneShot(this.clickSound, 1);

    }

    void Awake()
    {
        // Only the first instance registers the settings handlers. A duplicate destroys itself
        // without subscribing, so each change mutes the sources once.
        if (Instance == null)
        {
            Instance = this;
            playOneShotAudio.volume = Volume;
            // Effects must not repeat, while music loops until another clip replaces it.
            playOneShotAudio.loop = false;
            backgroundAudio.loop = true;
            
            GameInfo.SoundOn.OnChanged += SoundOn_OnChanged;
            // The handler covers changes, and the current value is applied here so the source
            // starts in the right state.
            playOneShotAudio.mute = !GameInfo.SoundOn.Value;

            GameInfo.MusicBgOn.OnChanged += MusicBgOn_OnChanged;
            backgroundAudio.mute = !GameInfo.MusicBgOn.Value;
            
            DontDestroyOnLoad(gameObject);
        }
        else if(Instance != this)
        {
            Destroy(gameObject);
        }

    }
    
    /// <summary>
    /// Both handlers invert the setting, so on means unmuted.
    /// </summary>
    void MusicBgOn_OnChanged(bool musicOn)
    {
        backgroundAudio.mute = !musicOn;
    }

    void SoundOn_OnChanged(bool soundOn)
    {
        playOneShotAudio.mute = !soundOn;
    }

    /// <summary>
    /// The volume argument is a 0 to 1 scale of the one-shot source's volume. All effects share
    /// that source, so its mute flag silences them together.
    /// </summary>
    public void PlayOneShot(AudioClip clip, float volume = 1)
    {
        playOneShotAudio.PlayOneShot(clip, volume);
    }

    public void PlayMenuBackgroundMusic()
    {
        // Comparing clips makes repeated calls harmless, because the track keeps playing instead
        // of restarting from the top. Each music method uses the same guard.
        if (this.backgroundAudio.clip != mainMenuBackgroundClip)
        {
            backgroundAudio.clip = mainMenuBackgroundClip;
            backgroundAudio.Play();
        }
    }

    public void PlaySpinBackgroundMusic()
    {
        if (this.backgroundAudio.clip != spinBackgroundClip)
        {
            backgroundAudio.clip = spinBackgroundClip;
            backgroundAudio.Play();
        }
    }

    public void PlayEnemyBackgroundMusic()
    {
        if (this.backgroundAudio.clip != fightEnemiesBackgroundClip)
        {
            backgroundAudio.clip = fightEnemiesBackgroundClip;
            backgroundAudio.Play();
        }
    }
    
    public void PlayBossBackgroundMusic()
    {
        if (this.backgroundAudio.clip != bossFightBackgroundClip)
        {
            backgroundAudio.clip = bossFightBackgroundClip;
            backgroundAudio.Play();
        }
    }

    public void PlayEnemyDead()
    {
       // Picks a random death clip and plays it at half the source volume. An empty list throws
       // inside RandomUtil.
       var clip = RandomUtil.GetARandomFromList(enemyDeadClips);
       PlayOneShot(clip, 0.5f);
    }

    public void PlayPlayerDead()
    {
        PlayOneShot(RandomUtil.GetARandomFromList(playerDeadClips), 0.5f);
    }

    /// <summary>
    /// Unlike enemy and player deaths, boss deaths play at full volume.
    /// </summary>
    public void PlayBossDead()
    {
        var clip = RandomUtil.GetARandomFromList(bossDeadClips);
        // Calls the source directly rather than PlayOneShot, which has the same effect.
        playOneShotAudio.PlayOneShot(clip, 1f);
    }
    
    public void PlayLuckyAgain()
    {
        playOneShotAudio.PlayOneShot(luckyAgain, 1f);
    }

    public void PlayWinSpin()
    {
        playOneShotAudio.PlayOneShot(winSpin, 1f);
    }

    public void PlaySpinTachTachTach()
    {
        playOneShotAudio.PlayOneShot(spinTachTach, 1f);
    }

    public void PlayWinGame()
    {
        playOneShotAudio.PlayOneShot(winGame, 1f);
    }
    
    public void PlayLoseGame()
    {
        playOneShotAudio.PlayOneShot(loseGame, 1f);
    }
    
    public void PlayBoss01Attack()
    {
        var clip = RandomUtil.GetARandomFromList(boss01AttackClips);
        // Uses the default volume of 1, as do the single-clip methods that follow.
        playOneShotAudio.PlayOneShot(clip);
    }
    
    public void PlayBoss02Attack()
    {
        var clip = RandomUtil.GetARandomFromList(boss02AttackClips);
        playOneShotAudio.PlayOneShot(clip);
    }

    public void PlayPlayerDanhHutTayKhong()
    {
        playOneShotAudio.PlayOneShot(playerDanhHutTayKhong);
    }
    
    public void PlayPlayerDanhHutVuKhi()
    {
        playOneShotAudio.PlayOneShot(playerDanhHutVuKhi);
    }

    public void PlayBoss01AttackSpecial()
    {
        playOneShotAudio.PlayOneShot(boss01AttackSpecialClip);
    }
    
    public void PlayBoss02AttackSpecial()
    {
        playOneShotAudio.PlayOneShot(boss02AttackSpecialClip);
    }

    public void PlayReadyGo()
    {
        playOneShotAudio.PlayOneShot(readyGoClip);
    }

    public void PlayBoss01Appear()
    {
        playOneShotAudio.PlayOneShot(boss01Appear);
    }

    public void PlayBoss02Appear()
    {
        playOneShotAudio.PlayOneShot(boss02Appear);
    }
    
    public void PlayPlayerWaveAttackFail()
    {
        playOneShotAudio.PlayOneShot(waveTapFail);
    }
    
    public void PlayPlayerWaveAttackCorrect()
    {
        playOneShotAudio.PlayOneShot(waveTapCorrect);
    }

    public void PlayWaveQuicklySound()
    {
        playOneShotAudio.PlayOneShot(waveQuickly);
    }
    
    /// <summary>
    /// Only 1, 2 and 3 map to clips, and any other value plays nothing. For example, i = 2 plays
    /// wave2Nice.
    /// </summary>
    public void PlayWaveGoodSound(int i)
    {
        if (i == 1) playOneShotAudio.PlayOneShot(wave1Good);
        else if (i == 2) playOneShotAudio.PlayOneShot(wave2Nice);
        else if (i == 3) playOneShotAudio.PlayOneShot(wave3Impressive);
    }

    public void PlayBoss2Hahah()
    {
        playOneShotAudio.PlayOneShot(boss2Hahah);
    }
}
