/*
 * Pointer enter shows ShowObj and hides HideObj; exit reverses it. Nothing happens when ShowObj is
 * unset.
 */
using UnityEngine;

public class IconPointerEventHandler : MonoBehaviour {

    public GameObject ShowObj;
    public GameObject HideObj;

    public void OnPointerEnter()
    {
        if (null == ShowObj) { return; }
        ShowObj.SetActive(true);
        HideObj.SetActive(false);
    }
    
    public void OnPointerExit()
    {
        if (null == ShowObj) { return; }
        ShowObj.SetActive(false);
        HideObj.SetActive(true);
    }
}
