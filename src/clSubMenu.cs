using UnityEngine;

/// <summary>
/// Base for submenus. The virtual hooks do nothing here, and subclasses call the base version
/// before adding their own observers.
/// </summary>
public class clSubMenu : MonoBehaviour
{
    public string pMenuName;

    // Reference to the shadow object instance
    public clFadeShadow pShadowInstance;

    // Adds a shadow to the submenu
    public void AttachShadow()
    {
      // Create the instance 
      GameObject pShadowObject = Instantiate(clMenuManager.GetInstance().SubMenuShadowPrefab.gameObject);

      // Slightly move it backwards so it will appear beneath the submenu
      pShadowObject.transform.position += new Vector3(0,0,10);

      // Get a reference from the instance
      pShadowInstance = pShadowObject.GetComponent<clFadeShadow>();
    }

    // Fades out and removes the shadow from the submenu
    public void RemoveShadow()
    {
      // Does nothing if AttachShadow was never called.
      if(pShadowInstance != null)
      {
        // Start fadeout effect
        pShadowInstance.RequestfadeOut();
      }
    }

    public virtual void SpringInComponents()
    {
    
    }
    
    // For allowing springling out components 
    // ---------------------------------------
    public virtual void SpringOutComponents()
    {
    
    }

    public virtual void RegisterObservers()
    {
    
    }

    public virtual void UnRegisterObservers()
    {
    
    }            
}
