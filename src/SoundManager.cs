/*
 * Plays the game's sounds from one object that other code reaches through the static instance.
 * Awake adds a looping music source and five effect sources to this object, then loads the sound
 * and music switches from SecurePlayerPrefs. Each named play method picks a clip. Effects go to
 * _playSFX, which rotates through the effect sources, and music goes to _playMusic, which uses the
 * single music source. The switches are checked at call time, so muting sound blocks new effects
 * but lets playing ones finish, while turning music off stops the music source at once.
 */
using CoreLib;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class SoundManager : MonoBehaviour
{
    #region Fields

    /// <summary>
    /// Set by the first instance to wake; any later copy destroys its GameObject.
    /// </summary>
    public static SoundManager instance = null;

    public AudioClip swordAttack1, jump, landSound, dartLevel0, dartLevel1, dartLevel2;
    public AudioClip floodAttack, floodAttackBoss, arrowHit, arrow, metalHit, heroHu;
    public AudioClip catchDiamond, touchSound, coinSound, kamehaStartSound;
    public AudioClip[] enemyDies, handhits, handstarts;
    public AudioClip heroDie, dragonRecall;
    /// <summary>
    /// Position in enemyDies; playEnemyDie advances it before playing.
    /// </summary>
    private int _enemyDieIndex = 0;
    public AudioClip[] bgMusics, bgBosses;

    public AudioSource soundStepSource, lightFireSource, explosionSound, flyBossSound;
    private AudioSource _musicAudio;

    /// <summary>
    /// Five sources in rotation let up to five effect clips overlap; the sixth call reuses the
    /// first slot and cuts off its clip.
    /// </summary>
    private AudioSource[] _soundFx = new AudioSource[5];
    private int _soundIndex = 0;

    private bool _isSound = true;
    private bool _isMusic = true;

    #endregion

    #region Unity methods

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }

        // Music has its own source, so the effect rotation never interrupts it.
        _musicAudio = gameObject.AddComponent<AudioSource>();
        _musicAudio.loop = true;
        _musicAudio.volume = 0.5f;

        _soundFx[0] = gameObject.AddComponent<AudioSource>();
        _soundFx[1] = gameObject.AddComponent<AudioSource>();
        _soundFx[2] = gameObject.AddComponent<AudioSource>();
        _soundFx[3] = gameObject.AddComponent<AudioSource>();
        _soundFx[4] = gameObject.AddComponent<AudioSource>();

        // These cached switches and the stored values are written together by the setters, so they
        // stay in step.
        _isMusic = isMusicOn();
        _isSound = isSoundOn();
    }

    void Start()
    {
    }

    #endregion

    #region Public methods

    public void playHandHit(int hitIndex = 0)
    {
        _playSFX(handhits[hitIndex]);
    }

    public void playHandHitRandom()
    {
        var rand = UnityEngine.Random.Range(0, handhits.Length);
        _playSFX(handhits[rand]);
    }

    public void playHandStartRandom()
    {
        var rand = UnityEngine.Random.Range(0, handstarts.Length);
        _playSFX(handstarts[rand]);
    }

    public bool isSoundOn()
    {
        // Stored as 1 for on and 0 for off. A missing key defaults to 1, so a fresh install starts
        // with sound on, and any value other than 1 counts as off.
        var val = SecurePlayerPrefs.GetInt("is_sound_on", 1);
        return val == 1;
    }

    public bool isMusicOn()
    {
        var val = SecurePlayerPrefs.GetInt("is_music_on", 1);
        return val == 1;
    }

    public void setSoundOn(bool val)
    {
        _isSound = val;
        int settingVal = 0;
        if (_isSound) settingVal = 1;

        SecurePlayerPrefs.SetInt("is_sound_on", settingVal);
    }

    public void setMusicOn(bool val)
    {
        _isMusic = val;

        int settingVal = 0;
        if (_isMusic)
        {
            settingVal = 1;
            // Turning music on restarts the level track right away; turning it off stops whatever
            // is playing.
            playBackgroundMusic();
        }
        else
            _stopMusic();

        SecurePlayerPrefs.SetInt("is_music_on", settingVal);
    }

    private void _playSFX(AudioClip auc)
    {
        if (_isSound)
        {
            // Assigning a clip and calling Play restarts this source, cutting off whatever it was
            // playing.
            _soundFx[_soundIndex].clip = auc;
            _soundFx[_soundIndex].Play();
        }

        // The index advances even when sound is off, so the rotation keeps moving whether or not
        // anything is heard.
        _soundIndex++;
        if (_soundIndex > 4)
            _soundIndex = 0;
    }

    public void playSFXPublic(AudioClip auc)
    {
        _playSFX(auc);
    }


    private void _playSFX(AudioClip auc, float vol)
    {
        if (_isSound)
        {
            // PlayOneShot layers the clip at the given volume without replacing the clip assigned
            // to the source.
            _soundFx[_soundIndex].PlayOneShot(auc, vol);
        }

        _soundIndex++;
        if (_soundIndex > 2)
            _soundIndex = 0;
    }

    private void _playMusic(AudioClip auc)
    {
        // Stopping first means a new track always begins from its start.
        _stopMusic();

        if (_isMusic)
        {
            _musicAudio.clip = auc;
            if (_musicAudio.isPlaying)
                return;

            _musicAudio.Play();
        }
    }

    private void _stopMusic()
    {
        if (_musicAudio.isPlaying)
            _musicAudio.Stop();
    }

    public void playSwordAttack()
    {
        _playSFX(swordAttack1);
    }

    public void playJump()
    {
        _playSFX(jump);
    }

    public void playFloodAttack()
    {
        _playSFX(floodAttack);
    }

    public void playDragonRecall()
    {
        _playSFX(dragonRecall);
    }

    public void playFloodAttackBoss()
    {
        _playSFX(floodAttackBoss);
    }

    public void playWalk()
    {
        // The step loop starts only when it is idle, so calling this every walking frame doesn't
        // restart it; fire and explosion below restart on every call.
        if (!soundStepSource.isPlaying && _isSound)
            soundStepSource.Play();
    }

    public void playFireLight()
    {
        if (_isSound)
            lightFireSource.Play();
    }

    public void playFlyBossSound()
    {
        if (_isSound && !flyBossSound.isPlaying)
            flyBossSound.Play();
    }

    public void playExplosion()
    {
        if (_isSound)
            explosionSound.Play();
    }

    public void playLand()
    {
        _playSFX(landSound);
    }

    /// <summary>
    /// Levels 0 and 1 have their own clips; every other value, including negatives, plays
    /// dartLevel2.
    /// </summary>
    public void playDart(int level = 0)
    {
        if (level == 0)
            _playSFX(dartLevel0);
        else if (level == 1)
            _playSFX(dartLevel1);
        else
            _playSFX(dartLevel2);
    }

    public void playArrow()
    {
        _playSFX(arrow);
    }

    public void playArrowHit()
    {
        _playSFX(arrowHit);
    }

    public void playMetalHit()
    {
        _playSFX(metalHit);
    }

    public void playEnemyDie()
    {
        // The index is advanced before playing, so the first death plays enemyDies[1], then 2, 0,
        // 1 and so on; the array needs at least three clips.
        _enemyDieIndex++;
        if (_enemyDieIndex > 2)
            _enemyDieIndex = 0;
        _playSFX(enemyDies[_enemyDieIndex]);
    }

    public void playHeroHu()
    {
        _playSFX(heroHu);
    }

    public void playStartGame()
    {
        playTitleMusic();
    }

    public void playCatchedDiamond()
    {
        _playSFX(catchDiamond);
    }

    public void playTouch()
    {
        _playSFX(touchSound);
    }

    public void playCoin()
    {
        _playSFX(coinSound);
    }

    public void playKamehaStart()
    {
        _playSFX(kamehaStartSound);
    }

    public void playHeroDie()
    {
        _playSFX(heroDie);
    }

    public void playTitleMusic()
    {
        _playMusic(bgMusics[1]);
    }

    public void playBackgroundMusic()
    {
        // Cycles through three tracks by level: level 7 gives 7 % 3 = 1, the same clip as
        // playTitleMusic.
        _playMusic(bgMusics[Config.currentLevel % 3]);
    }

    public void playBossMusic()
    {
        _playMusic(bgBosses[0]);
    }

    public void stopBackgroundMusic()
    {
        _stopMusic();
    }

    #endregion
}
