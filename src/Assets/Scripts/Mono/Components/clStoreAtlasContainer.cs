/*
 * Exposes shop sprites and player colors through a static instance that `Awake` assigns.
 */
using UnityEngine;

public class clStoreAtlasContainer : MonoBehaviour
{
    public static clStoreAtlasContainer instance;

    public Sprite playerLocked;
    public Sprite[] spritesArray;
    public Color32[] playerMainColor;

    public void Awake()
    {
        instance = this;
    }
}
