/*
 * Context-menu helpers that give the font field to child UILabels without one, inactive ones
 * included, or to the single label field.
 */
using UnityEngine;

public class FontUtils : MonoBehaviour {
    public UIFont font;
    public UILabel label;

    [ContextMenu("SetAllNoneFontLabel")]
    public void SetAllNoneFontLabel() {
        UILabel[] labelarry = transform.GetComponentsInChildren<UILabel>(true);
        foreach (UILabel l in labelarry) {
            if (l.font == null)
                l.font = font;
        }
    }

    [ContextMenu("ReplaceFont")]
    public void ReplaceFont() {
        label.font = font;
    }
}
