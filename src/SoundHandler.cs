using UnityEngine;

public class SoundHandler : MonoBehaviour
{
    public AudioClip _AudMenuBGsound;
    public AudioClip _AudGameBGM;
    public AudioClip _AudHorn;
    public AudioClip _AudNearMiss;
    public AudioClip _AudBrake;
    public AudioClip _AudCrash;
    public AudioClip _AudButton;
    public AudioClip _AudSkid;

    /// <summary>
    /// Last Awake wins; a second SoundHandler replaces the first, and Instance is null before any
    /// Awake.
    /// </summary>
    public static SoundHandler mInstance;
    public static SoundHandler Instance
    {
        get
        {
            return mInstance;
        }
    }
    void Awake()
    {
        mInstance = this;
    }
    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// This is use for disable or pause the current background sound.
    /// </summary>
    public void PauseBackGroundSound()
    {
        // All sounds use the AudioSource on Camera.main, so the main camera must carry one.
        Camera.main.GetComponent<AudioSource>().Pause();
    }
    /// <summary>
    /// This is use for enable current or whole background sound.
    /// </summary>
    public void PlayBackGroundSound()
    {
        // Sound is on only when the "Sound" pref is exactly 1; an unset pref reads 0, so sound is
        // off by default.
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            Camera.main.GetComponent<AudioSource>().clip = _AudGameBGM;
            Camera.main.GetComponent<AudioSource>().Play();
        }
        else
        {
            // With sound off the music is stopped, not paused, so turning sound back on restarts
            // the track.
            Camera.main.GetComponent<AudioSource>().Stop();
        }
    }
    /// <summary>
    /// This is used for background sound at homescreen.
    /// </summary>
    public void MenuBackGround()
    {
        // Unlike PlayBackGroundSound, nothing is stopped when sound is off.
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            Camera.main.GetComponent<AudioSource>().clip = _AudMenuBGsound;
            Camera.main.GetComponent<AudioSource>().Play();
        }
    }
    /// <summary>
    /// This is use for player vehicle horn sound effact
    /// </summary>
    public void PlayHornSound()
    {
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            // PlayOneShot layers over the background track instead of replacing its clip.
            Camera.main.GetComponent<AudioSource>().PlayOneShot(_AudHorn);
        }
    }
    /// <summary>
    /// This is use for player vehicle collision sound with traffic (which traffic come very close to player vehicle).
    /// </summary>
    public void PlayNearMissSound()
    {
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            Camera.main.GetComponent<AudioSource>().PlayOneShot(_AudNearMiss);
        }
    }
    /// <summary>
    /// This is use for player vehicle bracke sound effact at any level.
    /// </summary>
    public void PlayBrakeSound()
    {
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            Camera.main.GetComponent<AudioSource>().PlayOneShot(_AudBrake);
        }
    }
    /// <summary>
    /// This is use for player vehicle crash sound effact ( play when player crash with enemy vehicle) at any level.
    /// </summary>
    public void PlayCrashSound()
    {
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            Camera.main.GetComponent<AudioSource>().PlayOneShot(_AudCrash);
        }
    } 
    /// <summary>
    /// Play button sound in whole game.
    /// </summary>
    public void PlayButtonSound()
    {
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            Camera.main.GetComponent<AudioSource>().PlayOneShot(_AudButton);
        }
    }

    /// <summary>
    /// This is use for player vehicle skid sound effact(play when player vehicle do skid ) at any level.
    /// </summary>
    public void PlaySkidSound()
    {
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            Camera.main.GetComponent<AudioSource>().PlayOneShot(_AudSkid);
        }

    }
}
