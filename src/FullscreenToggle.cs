/*
 * Clickable fullscreen switch whose IsOn setter both applies the screen mode through ScreenHelper
 * and redraws the TMP label. Awake copies the current Screen.fullScreen into it, which also runs
 * the setter once. Each pointer click flips the value.
 */
using UnityEngine;
using UnityEngine.UI;
using Cyletix;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.EventSystems;

public class FullscreenToggle : MonoBehaviour, IPointerClickHandler {
    public TMP_Text tmpText;
    public string uncheckedStr = "○";
    public string checkedStr = "●";
    public string label = "Fullscreen";
    public bool limitAspect = false;
    public Vector2 limitedAspectRadio = new Vector2(16, 9);
    public int windowedWidth = 1280;

    public bool IsOn {
        get => isOn;
        set {
            isOn = value;
            // Every assignment, including the one in Awake, calls into ScreenHelper, even when the
            // value has not changed.
            ScreenHelper.ToggleFullscreen(limitedAspectRadio, isOn, windowedWidth);

            string o = isOn ? checkedStr : uncheckedStr;
            // For example, with the default strings, true shows "● Fullscreen". tmpText must be
            // assigned before Awake runs.
            tmpText.text = o + " " + label;
        }
    }
    bool isOn = false;

    void Awake() {
        IsOn = Screen.fullScreen;
    }

    public void OnPointerClick(PointerEventData eventData) {
        IsOn = !IsOn;
    }
}
