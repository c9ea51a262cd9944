/*
 * Switches a track-creation UI between three modes through the _uiCreateType setter, which stores
 * the mode and applies it every time it is set. Awake activates the save-name window and records
 * its position before the first mode is applied, so SAVENAME can later move it back there. A
 * separate toggle shows or hides a blocking background.
 */
using UnityEngine;


public class UiCreateController : MonoBehaviour
{
    [SerializeField]
    private GameObject createList;
    [SerializeField]
    private GameObject saveNameWin;
    [SerializeField]
    private GameObject keepOutBg;
    private bool keepOutIsOn;
    private Vector3 thisWinPos;

    public enum UiCreateType { TIELUCAIDAN, BIANJITIELU, SAVENAME };

    private UiCreateType uiCreateType;
    public UiCreateType _uiCreateType
    {
        get
        {
            return uiCreateType;
        }
        set
        {
            uiCreateType = value;
            UiSwitchType(value);
        }
    }
    void Awake()
    {
        saveNameWin.SetActive(true);
        thisWinPos = saveNameWin.transform.position;
        _uiCreateType = UiCreateType.TIELUCAIDAN;
    }


    private void UiSwitchType(UiCreateType uiCreateType)
    {
        switch (uiCreateType)
        {
            case UiCreateType.BIANJITIELU:
                createList.SetActive(false);
                // Moves the window 3000 units along its local up axis instead of disabling it.
                // Each repeated BIANJITIELU moves it another 3000, until SAVENAME restores the
                // recorded position.
                saveNameWin.transform.Translate(Vector3.up * 3000);
                break;
            case UiCreateType.TIELUCAIDAN:
                createList.SetActive(true);
                break;
            case UiCreateType.SAVENAME:
                saveNameWin.SetActive(true);
                saveNameWin.transform.position = thisWinPos;

                break;
            default:
                break;
        }

    }


    public void BtnOpenTIELUCAIDAN() {
        _uiCreateType = UiCreateType.TIELUCAIDAN;
    }
    public void BtnOpenBIANJITIELU() {
        _uiCreateType = UiCreateType.BIANJITIELU;
    }
    public void BtnOpenSAVENAME() {
        _uiCreateType = UiCreateType.SAVENAME;
    }
    /// <summary>
    /// Flips keepOutBg by the keepOutIsOn flag, which starts false, so the first press shows the
    /// background.
    /// </summary>
    public void BtnOnOpenKeepOutBg()
    {
        if (keepOutIsOn)
        {
            keepOutBg.SetActive(false);
            keepOutIsOn = false;
        }
        else
        {
            keepOutBg.SetActive(true);
            keepOutIsOn = true;
        }
    }

}
