/*
 * Static hub for property tips that is not a component; raising a tip reaches only current
 * subscribers.
 */
using UnityEngine;

public class TipsManager{

    public delegate void PropertyTipHandler(TipType _tipType);
    public static event PropertyTipHandler _propertyTip;

    public static void OnPropertyTip(TipType _tipType)
    {
        // A broadcast with no subscribers is dropped silently.
        if(_propertyTip!=null)
        {
            _propertyTip(_tipType);
        }
    }
}
