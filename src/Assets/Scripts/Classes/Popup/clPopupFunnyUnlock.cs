/*
 * Shows the item-unlock popup: Start plays the unlock sound, spawns a spinning model of the stone
 * chosen by the static BallToBeUnlockedIndex, hides the buttons and sets a localized caption.
 * Update waits one second, then springs both side pivots into view and reveals the buttons. After
 * that it parks elapsedTime at -1 so the reveal runs once. Awake raises the static isActive flag
 * and subscribes to two share notifications; WillCleanup unsubscribes and clears the flag. Callers
 * must set BallToBeUnlockedIndex before the popup is instantiated, since Start reads it.
 */
using UnityEngine;
using TMPro;
using System;

public class clPopupFunnyUnlock : clPopup
{
    [Header("Pivots")]
    public clMenuPositionComponent pivotLeft;
    public clMenuPositionComponent pivotRight;

    [Header("Particles")]
    public Transform confetiPivot;

    [Header("Text")]
    public TextMeshPro txtCaption;
    public TextMesh txtShare;

    [Header("Components")]
    public clMenuTouchComponent buttonA;

    [Header("Renderers")]
    public SpriteRenderer buttonSprite;

    [Header("Buttons")] 
    public GameObject[] buttonsToActivate;

    [Header("Stone")] 
    public Transform stonePivot;
	
    /// <summary>
    /// Start reads this to pick the stone, so callers set it before the popup is created.
    /// </summary>
    public static int BallToBeUnlockedIndex = -1;
    public static bool isActive;

    /// <summary>
    /// Seconds since Start. Any negative value means the reveal has already happened, and Update
    /// then does nothing.
    /// </summary>
    private float elapsedTime;
	
    private void Start()
    {
        Debug.Log("clPopupFunnyUnlock");
        // The int overload of Range excludes its maximum and returns 0 to 9, so only 0 to 4 pass.
        // About half of all starts make the Java static call.
        if (UnityEngine.Random.Range (0, 10) < 5) {
            using (var jclass = new AndroidJavaClass("org.roid.sharp.ILBridge"))
            {
                jclass.CallStatic("mediaLoadNative");
            }

        }
        // Only logs. Start carries on either way.
        if (pivot == null)
        {
            Debug.Log("ERROR: Null components found on popup: " + gameObject.name);
        }

        clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_UNLOCK_CHAR);

        CreateStone(BallToBeUnlockedIndex);

        // The buttons stay hidden until Update calls Enable_Ok_Btn after its one-second delay.
        for (int btna = 0; btna < buttonsToActivate.Length; btna++)
        {
            buttonsToActivate[btna].SetActive(false);
        }

        elapsedTime = 0.0f;
        txtCaption.text = clLocStrings.cLST_NEW_ITEM_UNLOCKED[clGameData.pLocalization.pLanguageIdx];

        // For these seven language indices the caption shrinks by 1.5 points; every other language
        // keeps the prefab's size.
        if (clGameData.pLocalization.pLanguageIdx == clGameData.cLANGUAGE_IDX_IT || clGameData.pLocalization.pLanguageIdx == clGameData.cLANGUAGE_IDX_RU ||
           clGameData.pLocalization.pLanguageIdx == clGameData.cLANGUAGE_IDX_JP || clGameData.pLocalization.pLanguageIdx == clGameData.cLANGUAGE_IDX_DE ||
           clGameData.pLocalization.pLanguageIdx == clGameData.cLANGUAGE_IDX_ES || clGameData.pLocalization.pLanguageIdx == clGameData.cLANGUAGE_IDX_PT ||
           clGameData.pLocalization.pLanguageIdx == clGameData.cLANGUAGE_IDX_BR)
            txtCaption.fontSize-=1.5f;
    }

    public void CreateStone(int selectedBall)
    {
        string prefabPath = "StonesExport/" + clShopAssets.instance.gameStones[selectedBall];
        GameObject newBall = Instantiate(Resources.Load(prefabPath)) as GameObject;		
        // A foreach over a Transform visits only direct children, so grandchildren keep their own
        // layer.
        newBall.layer = LayerMask.NameToLayer("MenuCamera");
        foreach (Transform child in newBall.transform)
        {
            child.gameObject.layer = newBall.layer;
        }
        newBall.transform.parent = stonePivot;
        // Sits 2.5 units above stonePivot in its local space, with no extra rotation and unit
        // scale.
        newBall.transform.localPosition = new Vector3(0, 2.5f, 0);
        newBall.transform.localRotation = Quaternion.identity;
        newBall.transform.localScale = Vector3.one;

        clRotateOverTime r = newBall.gameObject.AddComponent<clRotateOverTime>();
        // Spins only about the Y axis.
        r.rotationVector = new Vector3(0, 180, 0);
    }


    // deprecated functions
    public override void SetCaption (string captionString)
    {
    }
    public override void SetMessage (string textString)
    {
    }
    public override void SetButtonAText (string textString)
    {
    }
    public override void SetButtonANotification (string notificationName)
    {
        // The manager's button handler converts this hash back with Convert.ToInt32 to find the
        // popup. popupID must therefore be set first, as the manager's Request methods do.
        buttonA.touchUpNotification = notificationName;
        buttonA.touchNotificationHash = popupID.ToString();
    }

    void Awake()
    {
        isActive = true;
        clNotificationCenter.AddObserver(this, "NTF_UNLOCK_CHAR_SHARE");
        clNotificationCenter.AddObserver(this, "NTF_UNLOCK_POPUP_SHARE_GRAB_DONE");
    }

    public override void WillCleanup()
    {
        clNotificationCenter.RemoveObserver(this, "NTF_UNLOCK_CHAR_SHARE");
        clNotificationCenter.RemoveObserver(this, "NTF_UNLOCK_POPUP_SHARE_GRAB_DONE");
        isActive = false;
    }

    public void Update()
    {
        if (elapsedTime < 0) return;

        elapsedTime += Time.deltaTime;
        // At 60 frames per second deltaTime is about 0.0167, so the sum passes 1.0 on roughly the
        // 61st frame.
        if (elapsedTime > 1.0f)
        {
            pivotLeft.SpringToShowingPosition(0);
            pivotRight.SpringToShowingPosition(0);
            Enable_Ok_Btn();
            // Parks the timer below zero so the early return in Update stops further reveals.
            elapsedTime = -1.0f;
        }
    }

    public void Enable_Ok_Btn()
    {
        for (int btna = 0; btna < buttonsToActivate.Length; btna++)
        {
            buttonsToActivate[btna].SetActive(true);
        }
    }


    public void NTF_UNLOCK_CHAR_SHARE()
    {
    }

    public void NTF_UNLOCK_POPUP_SHARE_GRAB_DONE()
    {
    }

    protected void mFireParticle(string aParticle, Vector3 aPosition, bool aLocal)
    {
        // An empty name means no particle.
        if (aParticle.Length <= 0)
            return;

        string prefabPath = clGameDefs.cPREFAB_PARTICLE_PATH + aParticle;
        GameObject particleInstance = Instantiate(Resources.Load(prefabPath)) as GameObject;
        // A missing prefab makes Resources.Load return null, and this check catches it.
        if (particleInstance == null)
            return;

        particleInstance.name = aParticle;

        // The instance has no parent, so localPosition and position act the same here.
        if (aLocal)
            particleInstance.transform.localPosition = aPosition;
        else
            particleInstance.transform.position = aPosition;
    }
}
