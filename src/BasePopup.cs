using UnityEngine;

/// <summary>
/// This class is to inherit for all popups.  The methods here
/// should be overriden as needed.
/// </summary>
public abstract class BasePopup : MonoBehaviour
{

    // This is used for setting text for example.
    public abstract void onCreate(Intent it);

    // This is used when popup is closed.
    public abstract void onClose();
}
