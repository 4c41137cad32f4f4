/*
 * Holds the settings file name and the small structs that carry each audio channel's enable flag
 * and volume for the sound manager.
 */
using UnityEngine;

// SOUND MANAGEMENT

// ----------------------------------------------------------------------------------------------
// ----------------------------------------------------------------------------------------------
public class clSoundManagerDefs
{
    /// <summary>
    /// Appended to the application save path to locate the settings file.
    /// </summary>
    public static string cSOUND_DATA_FILENAME = "sound.dat";
    public struct stDataInfo
    {
        public bool             pCanPlay;
        public float            pVolume;

        public stDataInfo(bool aCanPlay, float aVolume)
        {
            pCanPlay            = aCanPlay;
            pVolume             = aVolume;
        }
    };

    public struct stCapabilities
    {
        public stDataInfo       pMusic;
        public stDataInfo       pSound;

        /// <summary>
        /// Gives music and sound the same flag and volume; the sound manager starts both enabled at
        /// full volume.
        /// </summary>
        public stCapabilities(bool aCanPlay, float aVolume)
        {
            pMusic              = new stDataInfo(aCanPlay, aVolume);
            pSound              = new stDataInfo(aCanPlay, aVolume);
        }
    }
}
