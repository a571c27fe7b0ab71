/*
 * On pointer click, opens url, with Application.version appended directly to its end when
 * appendVersionNumber is set.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class OpenUrl : MonoBehaviour, IPointerClickHandler
{
    public bool appendVersionNumber;
    public string url;

    public void OnPointerClick(PointerEventData eventData)
    {
        Application.OpenURL(url + (appendVersionNumber ?  Application.version : ""));
    }
}
