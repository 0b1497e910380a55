/*
 * Broadcasts this button's configured tip type through TipsManager when clicked.
 */
using UnityEngine;

public class PropertyTipButton : MonoBehaviour {

    public TipType tipType;
    public void Click()
    {
        TipsManager.OnPropertyTip(tipType);
    }
}
