/*
 * Plays all game audio through static AudioSource handles: two music sources, one UI source, one
 * looping source and a pool of four effect sources. f_Init must run before any static method,
 * because it finds each source by GameObject name and loads the clip table that every play method
 * indexes into. Callers pass clip indices rather than clips. Music changes run as coroutines on
 * the stored instance, fading between the menu and game tracks over 1.5 seconds of Time.deltaTime.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class C_Audio : MonoBehaviour
{
    //Components
    private static AudioSource au_music_0;
    private static AudioSource au_music_1;
    private static AudioSource au_sound_UI;
    private static AudioSource au_soundLoop;

    //Structures
    private static AudioSource[] au_sounds_FX = new AudioSource[4];
    /// <summary>
    /// Every play method indexes this array with its int argument. The slots assigned in f_Init are
    /// the only mapping from index to clip, and an index outside 0 to 18 throws.
    /// </summary>
    public static AudioClip[] mmp_clip = new AudioClip[19];

    /// <summary>
    /// Set by f_Init so that the static methods can start coroutines through an instance.
    /// </summary>
    public static C_Audio mc_this;

    //Init

    public void f_Init()
    {
        //Assign componenents
        mc_this = this;
        au_music_0 = GameObject.Find("au_music_0").GetComponent<AudioSource>();
        au_music_1 = GameObject.Find("au_music_1").GetComponent<AudioSource>();
        au_sound_UI = GameObject.Find("au_sound_UI").GetComponent<AudioSource>();
        au_soundLoop = GameObject.Find("au_soundLoop").GetComponent<AudioSource>();
        for (int l_i = 0; l_i < 4; l_i++)
        {
            // Expects objects named au_sound_FX0 through au_sound_FX3. If one is missing, Find
            // returns null and the GetComponent call throws.
            au_sounds_FX[l_i] = GameObject.Find("au_sound_FX" + l_i).GetComponent<AudioSource>();
        }

        //Load assets
        mmp_clip[0] = Resources.Load<AudioClip>("Audio/MenuMusic");     //Menu bg music
        mmp_clip[1] = Resources.Load<AudioClip>("Audio/GameMusic");     //Game bg music
        mmp_clip[2] = Resources.Load<AudioClip>("Audio/Lose");          //Lose sound
        mmp_clip[3] = Resources.Load<AudioClip>("Audio/Win");           //win sound
        mmp_clip[4] = Resources.Load<AudioClip>("Audio/PlayButton");    //play button sound
        mmp_clip[5] = Resources.Load<AudioClip>("Audio/ClickButton");   //nav button sound
        mmp_clip[6] = Resources.Load<AudioClip>("Audio/Steps");         //walking sound
        mmp_clip[7] = Resources.Load<AudioClip>("Audio/CallIn");        //row apear sound
        mmp_clip[8] = Resources.Load<AudioClip>("Audio/CallOut");       //row disapear sound
        mmp_clip[9] = Resources.Load<AudioClip>("Audio/FillOrder");     //poured plate sound
        mmp_clip[10] = Resources.Load<AudioClip>("Audio/IceBall");      //ice ball sound
        mmp_clip[11] = Resources.Load<AudioClip>("Audio/Cup");          //cup select sound
        mmp_clip[12] = Resources.Load<AudioClip>("Audio/JuicerOn");     //trunk and petals sound
        mmp_clip[13] = Resources.Load<AudioClip>("Audio/Juice");        //juice fill sound
        mmp_clip[14] = Resources.Load<AudioClip>("Audio/ShowHideJuicer");//show hide sound
        mmp_clip[15] = Resources.Load<AudioClip>("Audio/Plates");       //plate sound
        mmp_clip[16] = Resources.Load<AudioClip>("Audio/PlateMoveFirework");//plate move / fireworks boom
        mmp_clip[17] = Resources.Load<AudioClip>("Audio/CreamAndJam");  //cream and jam sound
        mmp_clip[18] = Resources.Load<AudioClip>("Audio/LandToClient"); //land one client
    }

    /* ---------------------------------------------UIBUTTONS----------------------------------------------- */
    public static void f_PlayUI(int _index)
    {
        // PlayOneShot lets rapid UI clicks overlap on the single source instead of cutting each
        // other off. f_StopUI silences all of them at once.
        au_sound_UI.PlayOneShot(mmp_clip[_index]);
    }
    public static void f_SetVolumeUI(float value)
    {
        au_sound_UI.volume = value;
    }
    public static void f_StopUI()
    {
        au_sound_UI.Stop();
    }

    /* ---------------------------------------------SOUNDFX----------------------------------------------- */
    public static void f_PlayFX(int _index)
    {
        AudioSource au = f_GetSource();
        au.clip = mmp_clip[_index];
        // Volume is reset to full because a pooled source may still hold a lower volume from an
        // earlier two-argument call.
        au.volume = 1;
        au.Play();
    }
    public static void f_PlayFX(int _index, float _volume)
    {
        AudioSource au = f_GetSource();
        au.clip = mmp_clip[_index];
        au.volume = _volume;
        au.Play();
    }
    public static void f_PauseFX()
    {
        for (int l_i = 0; l_i < 4; l_i++)
        {
            au_sounds_FX[l_i].Pause();
        }
    }
    public static void f_UnPauseFX()
    {
        for (int l_i = 0; l_i < 4; l_i++)
        {
            au_sounds_FX[l_i].UnPause();
        }
    }
    public static void f_StopFX()
    {
        for (int l_i = 0; l_i < 4; l_i++)
        {
            au_sounds_FX[l_i].Stop();
        }
    }

    private static AudioSource f_GetSource()
    {
        // When all four are busy, the first pooled source is cut off and reused.
        AudioSource au_sound = au_sounds_FX[0];
        // The loop never breaks, so the highest-index idle source wins. For example, with sources
        // 1 and 3 idle, source 3 is returned.
        for (int l_i = 0; l_i < 4; l_i++)
        {
            if (!au_sounds_FX[l_i].isPlaying) au_sound = au_sounds_FX[l_i];
        }
        return au_sound;
    }

    /* --------------------------------------------SOUNDLOOP--------------------------------------------- */
    public static void f_PlayLoop(int _index)
    {
        au_soundLoop.clip = mmp_clip[_index];
        // Play restarts the clip from its beginning even if the same clip is already playing.
        // Looping is not set here.
        au_soundLoop.Play();
    }
    public static void f_SetVolumeLoop(float value)
    {
        au_soundLoop.volume = value;
    }
    public static void f_StopLoop()
    {
        au_soundLoop.Stop();
    }
    public static void f_PauseLoop()
    {
        au_soundLoop.Pause();
    }
    public static void f_UnPauseLoop()
    {
        au_soundLoop.UnPause();
    }

    /* --------------------------------------------MUSIC--------------------------------------------- */
    public static void f_PlayMusicM()
    {
        // Coroutines are started by name, so renaming playMusicM or playMusicG breaks these calls
        // without any compile error.
        mc_this.StartCoroutine("playMusicM");
    }
    public static void f_PlayMusicG()
    {
        mc_this.StartCoroutine("playMusicG");
    }
    public static void f_MusicMVolume(float value, bool fade, bool incr)
    {
        if (fade)
        {
            // When incr is true, the menu music rises from 0.5 to 1; when false, it falls from 1
            // to 0.5. The value argument is used only when fade is false.
            if (incr) mc_this.StartCoroutine("fadeOutMusicM");
            else mc_this.StartCoroutine("fadeInMusicM");
        }
        else
        {
            au_music_0.volume = value;
        }
    }
    public static void f_MusicGVolume(float value)
    {
        au_music_1.volume = value;
    }
    /* --------------------------------------------MUSICCOROUTINES--------------------------------------------- */
    IEnumerator playMusicM()
    {
        // Three cases: if the game track is playing, the two tracks crossfade; if the menu source
        // is silent, it fades in; if menu music is already playing, nothing happens.
        if (au_music_1.isPlaying)
        {
            au_music_0.clip = mmp_clip[0];
            au_music_0.volume = 0;
            au_music_0.Play();

            float currentTime = 0f;
            float maxTime = 1.5f;
            while (currentTime < maxTime)
            {
                au_music_1.volume = Mathf.Lerp(0.4f, 0, currentTime / maxTime);
                // Example: at currentTime 0.75 the fraction is 0.5, so the game music sits at 0.2
                // and the menu music at 0.5.
                au_music_0.volume = Mathf.Lerp(0, 1, currentTime / maxTime);
                // Time.deltaTime is zero while Time.timeScale is 0, so this fade stalls until time
                // resumes.
                currentTime += Time.deltaTime;
                yield return null;
            }
            // Once source 1 is stopped, a repeated call skips the crossfade branch and does
            // nothing while source 0 plays.
            au_music_1.Stop();
            // Set explicitly because the loop exits with the fraction just below 1.
            au_music_0.volume = 1;
        }
        else if (!au_music_0.isPlaying)
        {
            au_music_0.clip = mmp_clip[0];
            au_music_0.volume = 0;
            au_music_0.Play();

            float currentTime = 0f;
            float maxTime = 1.5f;
            while (currentTime < maxTime)
            {
                au_music_0.volume = Mathf.Lerp(0, 1, currentTime / maxTime);
                currentTime += Time.deltaTime;
                yield return null;
            }
            au_music_0.volume = 1;
        }
    }
    IEnumerator playMusicG()
    {
        // Mirrors playMusicM, except that the game track tops out at 0.4 and the menu track fades
        // from 0.5 whatever its current volume.
        if (au_music_0.isPlaying)
        {
            au_music_1.clip = mmp_clip[1];
            au_music_1.volume = 0;
            au_music_1.Play();

            float currentTime = 0f;
            float maxTime = 1.5f;
            while (currentTime < maxTime)
            {
                au_music_0.volume = Mathf.Lerp(0.5f, 0, currentTime / maxTime);
                au_music_1.volume = Mathf.Lerp(0, 0.4f, currentTime / maxTime);
                currentTime += Time.deltaTime;
                yield return null;
            }
            au_music_0.Stop();
            au_music_1.volume = 0.4f;
        }
        else if(!au_music_1.isPlaying)
        {
            au_music_1.clip = mmp_clip[1];
            au_music_1.volume = 0;
            au_music_1.Play();

            float currentTime = 0f;
            float maxTime = 1.5f;
            while (currentTime < maxTime)
            {
                au_music_1.volume = Mathf.Lerp(0, 0.4f, currentTime / maxTime);
                currentTime += Time.deltaTime;
                yield return null;
            }
            au_music_1.volume = 0.4f;
        }
    }
    IEnumerator fadeInMusicM()
    {
        float currentTime = 0f;
        float maxTime = 1.5f;
        while (currentTime < maxTime)
        {
            // No assignment follows the loop, so the volume stays at its last interpolated step,
            // just above 0.5.
            au_music_0.volume = Mathf.Lerp(1, 0.5f, currentTime / maxTime);
            currentTime += Time.deltaTime;
            yield return null;
        }
    }
    IEnumerator fadeOutMusicM()
    {
        float currentTime = 0f;
        float maxTime = 1.5f;
        while (currentTime < maxTime)
        {
            // Likewise, the volume ends at its last step, just under 1.
            au_music_0.volume = Mathf.Lerp(0.5f, 1, currentTime / maxTime);
            currentTime += Time.deltaTime;
            yield return null;
        }
    }

}
