/*
 * Plays music and sound effects through the AudioSource components on its own game object. The
 * first source is reserved for music; all later ones form a pool for effects. Clips come from the
 * Musics and Sounds resource folders, loaded in one call or step by step, and must be loaded
 * before any call that indexes them. Effects are chosen by their position in the loaded list and
 * tracked per source by an increasing ID. Enable flags and default volumes share one capabilities
 * struct, and only the two enable flags are saved to a small binary file.
 */
using System;
using System.IO;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// SOUND MANAGEMENT

// ----------------------------------------------------------------------------------------------
// ----------------------------------------------------------------------------------------------
public class clSoundManager : MonoBehaviour
{
    /// <summary>
    /// Number of calls mLoadAudio needs before it reports loading complete.
    /// </summary>
    public const int    cLOAD_AUDIO_STEP_COUNT = 3;
    /// <summary>
    /// Last ID handed to a started effect. It starts at zero, so the first effect gets ID 1.
    /// </summary>
    private int         pSoundID;
    private string      pFilePath;
    private clSoundManagerDefs.stCapabilities   pCapabilities;

    /// <summary>
    /// One entry per AudioSource on this object, in the order GetComponents returns them. Slot 0 is
    /// music; slots 1 and up are the effect pool.
    /// </summary>
    private stAudioSource[]             pAudio;
    private UnityEngine.Object[]        pMusicList;
    private UnityEngine.Object[]        pSoundList;
    /// <summary>
    /// Fade request passed to the private mPlaySound. Null starts the clip at its set volume.
    /// </summary>
    public enum enFade
    {
        Null            = 0,
        In                              = 1,
        Out                             = 2
    }

    /// <summary>
    /// Per-source bookkeeping. pID ties a started effect to its slot, and pPaused marks a clip
    /// paused by this class so it is resumed rather than reused.
    /// </summary>
    public struct stAudioSource
    {
        public int                      pID;
        public bool                     pPaused;
        public AudioSource              pSource;
        public enFade                   pFade;
    };

    private int pLoadStep;
    /// <summary>
    /// Global pause flag set by mPause. mPlayMusic reads it so a track started during a pause is
    /// paused at once.
    /// </summary>
    private bool pPaused = false;
    private List<IEnumerator>           pCoroutines;

    // ------------------------------------------------------------------------------------------
    // Constructor.
    // ------------------------------------------------------------------------------------------
    private void Awake()
    {
        // Publishes this instance through clGameRefs so other code can reach it.
        clGameRefs.pSoundManager = this;

        // Audio /////////////////
        int aCount = 0;
        // The slot count equals the number of AudioSource components, so adding components
        // enlarges the effect pool. pID -1 marks a slot with no effect.
        pAudio = new stAudioSource[GetComponents<AudioSource>().Length];
        foreach (AudioSource aSource in this.GetComponents<AudioSource>())
        {
            pAudio[aCount].pID      = -1;
            pAudio[aCount].pSource  = aSource;

            aCount ++;
        }
        
        pFilePath = clAuxFunctions.mGetApplicationSavePath() + clSoundManagerDefs.cSOUND_DATA_FILENAME;
        // Defaults until saved data is read: music and sound enabled, both at volume 1.
        pCapabilities = new clSoundManagerDefs.stCapabilities(true, 1.0f);
    }

    // ------------------------------------------------------------------------------------------
    // Fade-in music/sound with timer.
    // ------------------------------------------------------------------------------------------
    IEnumerator mFadeIn(int aIdx, float aFrequency, float aAmount)
    {
        // Each step waits aFrequency seconds, raises the volume by aAmount, and starts another
        // step until volume reaches 1. For example, 0.1 s and 0.25 from silence take four steps,
        // about 0.4 s. A slot whose clip was cleared ends the chain.
        yield return new WaitForSeconds(aFrequency);

        if (pAudio[aIdx].pSource.clip != null)
        {
            pAudio[aIdx].pSource.volume += aAmount;
            if (pAudio[aIdx].pSource.volume < 1.0f)
            {
                StartCoroutine(mFadeIn(aIdx, aFrequency, aAmount));
            }
        }
    }

    // ------------------------------------------------------------------------------------------
    // Fade-out music/sound with timer.
    // ------------------------------------------------------------------------------------------
    IEnumerator mFadeOut(int aIdx, float aFrequency, float aAmount)
    {
        // Same stepping as the fade-in but downward. Once volume reaches 0 the source is stopped
        // and its clip cleared, which frees the slot for the pool.
        yield return new WaitForSeconds(aFrequency);
        
        if (pAudio[aIdx].pSource.clip != null)
        {
            pAudio[aIdx].pSource.volume -= aAmount;
            if (pAudio[aIdx].pSource.volume > 0.0f)
            {
                StartCoroutine(mFadeOut(aIdx, aFrequency, aAmount));
            }
            else
            {
                pAudio[aIdx].pSource.Stop();
                pAudio[aIdx].pSource.clip = null;
            }
        }
    }

    // -------------------------------------------------------------------------
    // Get music's index via its name.
    // -------------------------------------------------------------------------
    private int mGetMusicIndexByName(string aName)
    {
        // Ordinal, case-sensitive match on the resource name. The first match wins, and -1 means
        // not found, which the play methods then reject.
        for (int i = 0, aLength = pMusicList.Length; i < aLength; i ++)
        {
            if(String.CompareOrdinal(pMusicList[i].name, aName) == 0) return i;
        }

        return -1;
    }

    // -------------------------------------------------------------------------
    // Get sound's index via its name.
    // -------------------------------------------------------------------------
    private int mGetSoundIndexByName(string aName)
    {
        // Same lookup over the sound list; an unknown name yields -1.
        for (int i = 0, aLength = pSoundList.Length; i < aLength; i ++)
        {
            if(String.CompareOrdinal(pSoundList[i].name, aName) == 0) return i;
        }

        return -1;
    }

    ///////////// LOAD/SAVE

    // -------------------------------------------------------------------------
    // Initiate.
    // -------------------------------------------------------------------------
    private void mInitiate()
    {
        // Web player builds skip file access and keep the defaults.
        if (Application.isWebPlayer) return;

        // On the first run the current defaults are written, so later runs have a file to read.
        if(File.Exists(pFilePath))  mLoadData();
        else                        mSaveData();
    }

    // -------------------------------------------------------------------------
    // Reset music and/or sound.
    // -------------------------------------------------------------------------
    public void mReset(bool aMusic, bool aSound)
    {
        // Only slots that hold a clip are touched. Cleared slots get pID 0 rather than the -1 used
        // elsewhere.
        if(aMusic && pAudio[0].pSource != null && pAudio[0].pSource.clip != null)
        {
            pAudio[0].pSource.Stop();
            pAudio[0].pID           = 0;
            pAudio[0].pPaused       = false;
            pAudio[0].pSource.clip  = null;
        }

        if(aSound)
        {
            for (int i = 1, aLength = pAudio.Length; i < aLength; i ++)
            {
                if (pAudio[i].pSource != null && pAudio[i].pSource.clip != null)
                {
                    pAudio[i].pSource.Stop();
                    pAudio[i].pID           = 0;
                    pAudio[i].pPaused       = false;
                    pAudio[i].pSource.clip  = null;
                }
            }
        }
    }

    // -------------------------------------------------------------------------
    // -------------------------------------------------------------------------
    public void mPlayMusic(int aIdx, bool aLoop, int aTimeSamples)
    {
        // Does nothing when music is disabled or the index is outside the music list, including
        // the -1 returned for an unknown name.
        if (pCapabilities.pMusic.pCanPlay && aIdx > -1 && aIdx < pMusicList.Length)
        {
            if (pAudio[0].pSource.clip != null && pAudio[0].pSource.isPlaying)
            {
                pAudio[0].pSource.Stop();
                pAudio[0].pSource.clip = null;
            }
            // Volume comes from the stored music default, and aTimeSamples sets the start position
            // in samples. Pitch is not reset, so a value set by mSetPitchMusic carries over to
            // this track.
            pAudio[0].pPaused                       = false;
            pAudio[0].pSource.clip                  = (AudioClip)pMusicList[aIdx];
            pAudio[0].pSource.loop                  = aLoop;
            pAudio[0].pSource.volume                = pCapabilities.pMusic.pVolume;
            pAudio[0].pSource.timeSamples           = aTimeSamples;
            pAudio[0].pSource.Play();
            // Keeps a new track in line with a global pause already in effect; mPause(false) later
            // resumes it.
            if (pPaused) mPauseMusic(true);
        }
    }

    // -------------------------------------------------------------------------
    // -------------------------------------------------------------------------
    public void mPlayMusic(string aName, bool aLoop, int aTimeSamples)
    {
        int aIdx = mGetMusicIndexByName(aName);
        mPlayMusic(aIdx, aLoop, aTimeSamples);
    }

    // -------------------------------------------------------------------------
    // Stop playing music.
    // -------------------------------------------------------------------------
    public void mStopMusic(string aName)
    {
        // Stops only when the current clip has exactly this name, so stopping a track that was
        // already replaced does nothing.
        if (pAudio[0].pSource.clip != null && String.CompareOrdinal(pAudio[0].pSource.clip.name, aName) == 0)
        {
            pAudio[0].pSource.Stop();
            pAudio[0].pSource.clip = null;
        }
    }

    // -------------------------------------------------------------------------
    // -------------------------------------------------------------------------
    public void mStopMusic()
    {
        if (pAudio[0].pSource.clip != null )
        {
            pAudio[0].pSource.Stop();
            pAudio[0].pSource.clip = null;
        }
    }

    // -------------------------------------------------------------------------
    // -------------------------------------------------------------------------
    public void mPauseMusic(string aName, bool aPause)
    {
        if (pAudio[0].pSource.clip != null && String.CompareOrdinal(pAudio[0].pSource.clip.name, aName) == 0)
        {
            if (!aPause)
            {
                // Resumes only what this class paused, so a track that ended or was stopped is not
                // restarted.
                if (pAudio[0].pPaused)
                {
                    pAudio[0].pPaused       = false;
                    pAudio[0].pSource.Play();
                }
            }
            else
            {
                // Pauses only a playing track, and the flag records that Play should be used to
                // resume it.
                if (pAudio[0].pSource.isPlaying)
                {
                    pAudio[0].pPaused       = true;
                    pAudio[0].pSource.Pause();
                }
            }
        }
    }
    public void mPauseMusic(bool aPause)
    {
        if (pAudio[0].pSource.clip != null )
        {
            // Routes through the named overload using the current clip's own name, so the name
            // check always passes.
            mPauseMusic(pAudio[0].pSource.clip.name, aPause);
        }
    }


    // -------------------------------------------------------------------------
    // -------------------------------------------------------------------------
    public float mGetSoundLength(int aIdx)
    {
        // Prefers the clip already on a source with the same name, otherwise reads the length from
        // the loaded list. Returns 0 when sound is disabled or the index is invalid.
        if (pCapabilities.pSound.pCanPlay && aIdx > -1 && aIdx < pSoundList.Length)
        {
            for (int i = 1, aLength = pAudio.Length; i < aLength; i ++)
            {
                if (pAudio[i].pSource != null && pAudio[i].pSource.clip != null && String.CompareOrdinal(pAudio[i].pSource.clip.name, pSoundList[aIdx].name) == 0)
                {
                    return pAudio[i].pSource.clip.length;
                }
            }

            return ((AudioClip)pSoundList[aIdx]).length;
        }

        return 0.0f;
    }

    // -------------------------------------------------------------------------
    // -------------------------------------------------------------------------
    public void mPlaySound(int aIdx, bool aLoop, float aDelay, float aVolume, float aPitch, bool aUnique, float aUniqueAmount)
    {
        // Keep inside boundaries.
        aVolume = Mathf.Clamp(aVolume, 0.0f, 100.0f);
        // The final volume is divided in two parts: the "real volume multiplier" that
        // is determined by the user amd the "sound volume multiplier" that is determined
        // by the original sound file and the applied vol filters
        aVolume = (aVolume > 0.0f) ? (pCapabilities.pSound.pVolume * aVolume) / 100.0f : 0.0f;

        // Check capabilities
        if (aUnique && pCapabilities.pSound.pCanPlay && aIdx > -1 && aIdx < pSoundList.Length)
        {
            // aVolume is already scaled here; for example, a default of 0.8 and 50 percent give
            // 0.4. A repeat is dropped when the same clip is playing, has run less than
            // aUniqueAmount seconds and is at least as loud. A louder request can still start on
            // another slot.
            for (int i = 1, aLength = pAudio.Length; i < aLength; i ++)
            {
                if (pAudio[i].pSource != null && pAudio[i].pSource.clip != null && pAudio[i].pSource.isPlaying && String.CompareOrdinal(pAudio[i].pSource.clip.name, pSoundList[aIdx].name) == 0 && pAudio[i].pSource.time < aUniqueAmount && pAudio[i].pSource.volume >= aVolume)
                {
                    return;
                }
            }
        }

        mPlaySound(aIdx, aLoop, aDelay, aVolume, aPitch, enFade.Null, 0, 0);
    }
    private int mPlaySound(int aIdx, bool aLoop, float aDelay, float aVolume, float aPitch, enFade aFade, float aFadeFrequency, float aFadeAmount)
    {
        // Check capabilities
        if (pCapabilities.pSound.pCanPlay && aIdx > -1 && aIdx < pSoundList.Length)
        {
            // Takes the first pool slot that is idle and not holding a paused clip, so paused
            // effects keep their slots until stopped.
            for (int i = 1, aLength = pAudio.Length; i < aLength; i ++)
            {
                if(!pAudio[i].pSource.isPlaying && (!pAudio[i].pPaused || pAudio[i].pSource.clip == null))
                {
                    // Each start gets a fresh ID, so a caller holding an older ID does not match a
                    // slot that was later reused.
                    pSoundID ++;

                    pAudio[i].pID               = pSoundID;
                    pAudio[i].pPaused           = false;
                    pAudio[i].pSource.clip      = (AudioClip)pSoundList[aIdx];
                    pAudio[i].pSource.loop      = aLoop;
                    pAudio[i].pSource.volume    = aVolume;
                    pAudio[i].pSource.pitch     = aPitch;
                    // Delayed starts skip the fade request; fades begin only on an immediate
                    // start.
                    if(aDelay > 0.0f)
                    {
                        pAudio[i].pSource.PlayDelayed(aDelay);

                    }
                    else
                    {
                        pAudio[i].pSource.Play();

                        switch (aFade)
                        {
                        case enFade.In:
                            StartCoroutine(mFadeIn(i, aFadeFrequency, aFadeAmount));
                            break;
                        case enFade.Out:
                            StartCoroutine(mFadeOut(i, aFadeFrequency, aFadeAmount));
                            break;
                        }
                    }
                    // The ID lets callers stop or query this exact instance later.
                    return pAudio[i].pID;
                }
            }

            // Every pool slot is busy or holds a paused clip, so the effect is dropped and -1
            // returned.
            Debug.Log("SoundManager: Need More AudioSource!!!");
        }
        return -1;
    }

    // -------------------------------------------------------------------------
    // -------------------------------------------------------------------------
    public void mPlaySound(int aIdx)
    {
        // Passes the stored sound default directly as a 0 to 1 volume, unlike the percentage
        // overloads.
        mPlaySound(aIdx, false, 0.0f, pCapabilities.pSound.pVolume, 1.0f, enFade.Null, 0, 0);
    }

    // -------------------------------------------------------------------------
    // -------------------------------------------------------------------------
    public void mPlaySound(int aIdx, bool aLoop)
    {
        mPlaySound(aIdx, aLoop, 0.0f, pCapabilities.pSound.pVolume, 1.0f, enFade.Null, 0, 0);
    }

    // -------------------------------------------------------------------------
    // -------------------------------------------------------------------------
    public void mPlaySound(int aIdx, bool aLoop, float aPitch)
    {
        mPlaySound(aIdx, aLoop, 0.0f, pCapabilities.pSound.pVolume, aPitch, enFade.Null, 0, 0);
    }

    // -------------------------------------------------------------------------
    // -------------------------------------------------------------------------
    public void mPlaySound(int aIdx, float aDelay)
    {
        mPlaySound(aIdx, false, aDelay, pCapabilities.pSound.pVolume, 1.0f, enFade.Null, 0, 0);
    }

    // -------------------------------------------------------------------------
    // -------------------------------------------------------------------------
    public void mPlaySound(int aIdx, float aDelay, float aVolume)
    {
        // Keep inside boundaries.
        aVolume = Mathf.Clamp(aVolume, 0.0f, 100.0f);
        // The final volume is divided in two parts: the "real volume multiplier" that
        // is determined by the user amd the "sound volume multiplier" that is determined
        // by the original sound file and the applied vol filters
        aVolume = (aVolume > 0.0f) ? (pCapabilities.pSound.pVolume * aVolume) / 100.0f : 0.0f;

        // Example: a default of 0.8 and aVolume 25 give 0.2 here.
        mPlaySound(aIdx, false, aDelay, aVolume, 1.0f, enFade.Null, 0, 0);
    }

    // -------------------------------------------------------------------------
    // -------------------------------------------------------------------------
    public void mPlaySound(string aName)
    {
        // An unknown name gives -1, which the private overload ignores.
        int aIdx = mGetSoundIndexByName(aName);
        mPlaySound(aIdx, false, 0.0f, pCapabilities.pSound.pVolume, 1.0f, enFade.Null, 0.0f, 0.0f);
    }
    public void mPlaySound(int aIdx, bool aLoop, ref int aSoundID)
    {
        // Writes the new ID, or -1 when nothing started, for use with mStopSound(int, int) and
        // mIsSoundPlaying(int, int).
        aSoundID = mPlaySound(aIdx, aLoop, 0.0f, pCapabilities.pSound.pVolume, 1.0f, enFade.Null, 0.0f, 0.0f);
    }

    // -------------------------------------------------------------------------
    // -------------------------------------------------------------------------
    public void mPlaySound(int aIdx, bool aLoop, float aVolume, enFade aFade, float aFadeFrequency, float aFadeAmount)
    {
        // aVolume is used as a raw 0 to 1 volume and is the starting point for any fade.
        mPlaySound(aIdx, aLoop, 0.0f, aVolume, 1.0f, aFade, aFadeFrequency, aFadeAmount);
    }

    // -------------------------------------------------------------------------
    // -------------------------------------------------------------------------
    private void mStopSound(string aName, int aSoundID)
    {
        int aIdx = -1;
        // A non-negative ID selects the slot by ID alone and ignores the name. Otherwise the first
        // slot holding that clip name is chosen. Only one slot is stopped either way.
        if (aSoundID > -1)
        {
            for (int i = 1, aLength = pAudio.Length; i < aLength; i ++)
            {
                if (pAudio[i].pSource != null && pAudio[i].pSource.clip != null && pAudio[i].pID == aSoundID)
                {
                    aIdx = i;
                    break;
                }
            }
        }
        else
        {
            for (int i = 1, aLength = pAudio.Length; i < aLength; i ++)
            {
                if (pAudio[i].pSource != null && pAudio[i].pSource.clip != null && String.CompareOrdinal(pAudio[i].pSource.clip.name, aName) == 0)
                {
                    aIdx = i;
                    break;
                }
            }
        }

        if (aIdx > -1)
        {
            // pID -1 marks the slot as holding no effect.
            pAudio[aIdx].pID = -1;
            pAudio[aIdx].pSource.Stop();
            pAudio[aIdx].pSource.clip = null;
        }
    }

    // -------------------------------------------------------------------------
    // Stop playing specified source.
    // -------------------------------------------------------------------------
    public void mStopSound(int aIdx)
    {
        // aIdx is used directly as a sound list index. Only the first source holding that clip
        // stops, not every copy.
        string aName = pSoundList[aIdx].name;
        mStopSound(aName, -1);
    }
    public void mStopSound(int aIdx, int aSoundID)
    {
        string aName = pSoundList[aIdx].name;
        mStopSound(aName, aSoundID);
    }

    // -------------------------------------------------------------------------
    // Stop playing all sources.
    // -------------------------------------------------------------------------
    public void mStopSound()
    {
        // Stops every effect slot that holds a clip and leaves music alone; cleared slots get pID
        // 0 here.
        for (int i = 1, aLength = pAudio.Length; i < aLength; i ++)
        {
            if (pAudio[i].pSource != null && pAudio[i].pSource.clip != null )
            {
                pAudio[i].pSource.Stop();
                pAudio[i].pID           = 0;
                pAudio[i].pPaused       = false;
                pAudio[i].pSource.clip  = null;
            }
        }
    }

    // -------------------------------------------------------------------------
    // -------------------------------------------------------------------------
    public void mPauseSound(bool aPause)
    {
        // Same resume-only-what-was-paused rule as for music, applied to each effect slot.
        for (int i = 1, aLength = pAudio.Length; i < aLength; i ++)
        {
            if (pAudio[i].pSource != null && pAudio[i].pSource.clip != null )
            {
                if (!aPause)
                {
                    if (pAudio[i].pPaused)
                    {
                        pAudio[i].pPaused       = false;
                        pAudio[i].pSource.Play();
                    }
                }
                else
                {
                    if (pAudio[i].pSource.isPlaying)
                    {
                        pAudio[i].pPaused       = true;
                        pAudio[i].pSource.Pause();
                    }
                }
            }
        }
    }

    // -------------------------------------------------------------------------
    // -------------------------------------------------------------------------
    public void mPause(bool aPause)
    {
        // The flag is stored before pausing so a music track started later follows it. Effects
        // started later do not check it.
        pPaused = aPause;
        mPauseMusic(aPause);
        mPauseSound(aPause);
    }

    // -------------------------------------------------------------------------
    // Set fade in for music/sound.
    // -------------------------------------------------------------------------
    public void mSetFadeIn(int aIdx, float aFrequency, float aAmount)
    {
        // Music.
        if (aIdx == 0)
        {
            // A fade starts only on a playing track. A second call while a fade runs starts a
            // parallel chain, which doubles the step rate.
            if (pAudio[0].pSource.clip != null && pAudio[0].pSource.isPlaying)
            {
                StartCoroutine(mFadeIn(0, aFrequency, aAmount));
            }
        }
        // Sound.
        else
        {
            // Any other aIdx is a sound list index, so sound list entry 0 cannot be chosen here.
            // Every playing source with that clip gets its own fade chain.
            for (int i = 1, aLength = pAudio.Length; i < aLength; i ++)
            {
                if (pAudio[i].pSource.clip != null && String.CompareOrdinal(pAudio[i].pSource.clip.name, pSoundList[aIdx].name) == 0 && pAudio[i].pSource.isPlaying)
                {
                    StartCoroutine(mFadeIn(i, aFrequency, aAmount));
                }
            }
        }
    }

    // -------------------------------------------------------------------------
    // Set fade out for music/sound.
    // -------------------------------------------------------------------------
    public void mSetFadeOut(int aIdx, float aFrequency, float aAmount)
    {
        // Music.
        if (aIdx == 0)
        {
            // The fade-out ends by stopping and clearing the clip, so the music slot is empty
            // afterwards.
            if (pAudio[0].pSource.clip != null && pAudio[0].pSource.isPlaying)
            {
                StartCoroutine(mFadeOut(0, aFrequency, aAmount));
            }
        }
        // Sound.
        else
        {
            for (int i = 1, aLength = pAudio.Length; i < aLength; i ++)
            {
                if (pAudio[i].pSource.clip != null && String.CompareOrdinal(pAudio[i].pSource.clip.name, pSoundList[aIdx].name) == 0 && pAudio[i].pSource.isPlaying)
                {
                    StartCoroutine(mFadeOut(i, aFrequency, aAmount));
                }
            }
        }
    }

    // -------------------------------------------------------------------------
    // Set music's / sound's capabilities.
    // -------------------------------------------------------------------------
    public void mSetCapabilities(bool aCanPlayMusic, bool aCanPlaySound, bool aSaveData)
    {
        // The flags only gate later play calls; audio already playing keeps running.
        pCapabilities.pMusic.pCanPlay = aCanPlayMusic;
        pCapabilities.pSound.pCanPlay = aCanPlaySound;

        if (aSaveData)
        {
            mSaveData();
        }
    }

    // -------------------------------------------------------------------------
    // Set music's capabilities.
    // -------------------------------------------------------------------------
    public void mSetMusicCapabilities(bool aSaveData)
    {
        // Toggles music on or off and keeps the sound flag.
        mSetCapabilities(!pCapabilities.pMusic.pCanPlay, pCapabilities.pSound.pCanPlay, aSaveData);
    }
    public void mSetMusicCapabilities(bool aCanPlayMusic, bool aSaveData)
    {
        mSetCapabilities(aCanPlayMusic, pCapabilities.pSound.pCanPlay, aSaveData);
    }
    public bool mGetMusicCapabilities()
    {
        return pCapabilities.pMusic.pCanPlay;
    }

    // -------------------------------------------------------------------------
    // Set sound's capabilities.
    // -------------------------------------------------------------------------
    public void mSetSoundCapabilities(bool aSaveData)
    {
        // Toggles sound on or off and keeps the music flag.
        mSetCapabilities(pCapabilities.pMusic.pCanPlay, !pCapabilities.pSound.pCanPlay, aSaveData);
    }
    public void mSetSoundCapabilities(bool aCanPlaySound, bool aSaveData)
    {
        mSetCapabilities(pCapabilities.pMusic.pCanPlay, aCanPlaySound, aSaveData);
    }
    public bool mGetSoundCapabilities()
    {
        return pCapabilities.pSound.pCanPlay;
    }

    // -------------------------------------------------------------------------
    // Set music's volume.
    // -------------------------------------------------------------------------
    public void mSetMusicVolume(float aVolume)
    {
        // Becomes the volume for later mPlayMusic calls and applies at once to the music source.
        // It is not saved to the file.
        pCapabilities.pMusic.pVolume = aVolume;
        pAudio[0].pSource.volume = aVolume;
    }
    /// <summary>
    /// Sets one source by its raw slot index, 0 for music, without changing any stored default.
    /// </summary>
    public void mSetMusicVolume(int aIdx, float aVolume)
    {
        // Music.
        pAudio[aIdx].pSource.volume = aVolume;
    }
    public float mGetMusicVolume()
    {
        // Reports 0 when no track is loaded, otherwise the source's current volume, which a fade
        // may have changed.
        if(pAudio[0].pSource.clip != null)
        {
            return pAudio[0].pSource.volume;
        }

        return 0.0f;
    }
    public void mSetPitchMusic(float aValue)
    {

        // Applies only while a track plays, and the value stays on the source for later tracks.
        if (pAudio[0].pSource != null && pAudio[0].pSource.clip != null && pAudio[0].pSource.isPlaying)
        {
            pAudio[0].pSource.pitch = aValue;
        }

    }

    // -------------------------------------------------------------------------
    // Set sound's volume.
    // -------------------------------------------------------------------------
    public void mSetSoundVolume(float aVolume)
    {
        // Stored as the default for later effects and applied to every pool slot, including idle
        // ones.
        pCapabilities.pSound.pVolume = aVolume;

        // Sound.
        for (int i = 1, aLength = pAudio.Length; i < aLength; i ++)
        {
            pAudio[i].pSource.volume = aVolume;
        }
    }
    public void mSetSoundVolume(int aIdx, float aVolume)
    {
        // Requests louder than the stored default are ignored. Otherwise every source holding that
        // clip gets the new volume.
        string aName = pSoundList[aIdx].name;

        // Sound.
        if(aVolume <= pCapabilities.pSound.pVolume)
        {
            // Sound.
            for (int i = 1, aLength = pAudio.Length; i < aLength; i ++)
            {
                if(pAudio[i].pSource.clip != null && String.CompareOrdinal(pAudio[i].pSource.clip.name, aName) == 0)
                {
                    pAudio[i].pSource.volume = aVolume;
                }
            }
        }
    }

    // -------------------------------------------------------------------------
    // Determine if specific audio source is playing or not.
    // -------------------------------------------------------------------------
    public bool mIsSoundPlaying(int aIdx)
    {
        // The first source holding that clip decides the answer, even if another copy is still
        // playing.
        for (int i = 1, aLength = pAudio.Length; i < aLength; i ++)
        {
            if (pAudio[i].pSource.clip != null && String.CompareOrdinal(pAudio[i].pSource.clip.name, pSoundList[aIdx].name) == 0)
            {
                return pAudio[i].pSource.isPlaying;
            }
        }

        return false;
    }
    public bool mIsSoundPlaying(int aIdx, int aSoundID)
    {
        // Matches both clip and ID, so it answers for one specific start made by mPlaySound.
        for (int i = 1, aLength = pAudio.Length; i < aLength; i ++)
        {
            if (pAudio[i].pSource.clip != null && String.CompareOrdinal(pAudio[i].pSource.clip.name, pSoundList[aIdx].name) == 0 && pAudio[i].pID == aSoundID)
            {
                return pAudio[i].pSource.isPlaying;
            }
        }
        
        return false;
    }
    public float mGetMusicPlayingTime()
    {
        // Seconds into the current track; 0 when no track is loaded or it is not playing.
        if(pAudio[0].pSource.clip != null && pAudio[0].pSource.isPlaying)
        {
            return pAudio[0].pSource.time;
        }

        return 0.0f;
    }

    // -------------------------------------------------------------------------
    // Determine if music is playing or not.
    // -------------------------------------------------------------------------
    public bool mIsMusicPlaying()
    {
        return pAudio[0].pSource.clip != null && pAudio[0].pSource.isPlaying;
    }
    public bool mIsMusicPlaying(string aName)
    {
        return pAudio[0].pSource.clip != null && String.CompareOrdinal(pAudio[0].pSource.clip.name, aName) == 0 && pAudio[0].pSource.isPlaying;
    }

    // -------------------------------------------------------------------------
    // Load music/sound capabilities' data.
    // -------------------------------------------------------------------------
    public bool mLoadData()
    {
        // Open the file
        bool aDone = false;
        FileStream aFileStream = null;
        try
        {
            // Reads the two flags in the order mSaveData writes them, music then sound. Volumes
            // are not stored.
            aFileStream = new FileStream(pFilePath, FileMode.Open);
            BinaryReader aBinaryReader = new BinaryReader(aFileStream);
            if(aBinaryReader != null)
            {
                // Read file -> sound capabilities
                pCapabilities.pMusic.pCanPlay        = aBinaryReader.ReadBoolean();
                pCapabilities.pSound.pCanPlay        = aBinaryReader.ReadBoolean();

                aDone = true;
            }

            aBinaryReader.Close();
	        aFileStream.Close();
        }
        catch (Exception ex)
        {
            // Any failure, such as a missing or short file, is logged and reported as false. A
            // short file can leave the music flag already updated.
            Debug.Log("clSoundManager::mLoadData -> Exception: " + ex);
        }
        finally
        {
            // Closes the stream on every path, including after an exception.
            if (aFileStream != null) aFileStream.Close();
        }

        return aDone;
    }

    // -------------------------------------------------------------------------
    // Save music/sound capabilities' data.
    // -------------------------------------------------------------------------
    public bool mSaveData()
    {
        // Open the file
        bool aDone = false;
        FileStream aFileStream = null;
        try
        {
            // Create overwrites any existing file with just the two flags.
            aFileStream = new FileStream(pFilePath, FileMode.Create);
            BinaryWriter aBinaryWriter = new BinaryWriter(aFileStream);

            // Write file -> sound capabilities
            aBinaryWriter.Write(pCapabilities.pMusic.pCanPlay);
            aBinaryWriter.Write(pCapabilities.pSound.pCanPlay);

            aBinaryWriter.Close();
	        aFileStream.Close();

            aDone = true;
        }
        catch (Exception ex)
        {
            Debug.Log("clSoundManager::mSaveData -> Exception: " + ex);
        }
        finally
        {
            if (aFileStream != null) aFileStream.Close();
        }

        return aDone;
    }

    // -------------------------------------------------------------------------
    // Load music/sound audio files from Resources.
    // -------------------------------------------------------------------------
    public bool mLoadAudio()
    {
        // Each call does one step, so loading can be spread over several frames. Step 0 loads
        // music, step 1 loads sounds, and step 2 reads or writes the settings file.
        switch(pLoadStep)
        {
            #region Load musics
            case 0 :
                // Positions in these arrays are the aIdx values that the play, stop and fade
                // methods take.
                pMusicList = Resources.LoadAll("Musics", typeof(AudioClip));
                ++pLoadStep;
                break;
            #endregion

            #region Load sounds
            case 1 :
                pSoundList = Resources.LoadAll("Sounds", typeof(AudioClip));
                ++pLoadStep;
                break;
            #endregion

            #region Initiate
            case 2 :
                mInitiate();

                ++pLoadStep;
                break;
            #endregion
        }

        // True after the third call; further calls match no case and keep returning true.
        return pLoadStep >= cLOAD_AUDIO_STEP_COUNT;
    }

    // -------------------------------------------------------------------------
    // Load all audio files from Resources.
    // -------------------------------------------------------------------------
    public void mLoadInitAudio()
    {
        // Load everything.
        pMusicList = Resources.LoadAll("Musics", typeof(AudioClip));
        // Same three steps in a single call, for when spreading the work is not needed.
        pSoundList = Resources.LoadAll("Sounds", typeof(AudioClip));

        // Done.
        mInitiate();
    }   

    /// <summary>
    /// Pauses music and effects together through mPause.
    /// </summary>
    public void UMSG_PAUSE_SOUND()
    {
        mPause(true);
    }

    /// <summary>
    /// Resumes what mPause(true) paused.
    /// </summary>
    public void UMSG_RESUME_SOUND()
    {
        mPause(false);
    }

}
