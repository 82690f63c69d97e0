/*
 * Tints the Image on a button's own GameObject with the selected or normal color; a null button,
 * or a button without an Image, is left unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Client.Util {

  public class UIUtil {

    static Color BUTTON_SELECTED_COLOR = new Color(0.286f, 0.616f, 1.0f);
    static Color BUTTON_NORMAL_COLOR = new Color(0.3f, 0.3f, 0.3f);
    static Color BUTTON_DISABLE_COLOR = new Color(1.0f, 1.0f, 1.0f, 0.3f);

    public static void HighLightSelectButton(Button button, bool isSelected) {
      if (null != button) {
        var img = button.GetComponent<Image>();
        if (null != img) {
          img.color = isSelected ? BUTTON_SELECTED_COLOR : BUTTON_NORMAL_COLOR;
        }
      }
    }
  }
}
