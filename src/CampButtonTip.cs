/*
 * Shows this button badge only while the stored SP count is nonzero. It checks the count when
 * enabled and then follows each SpTipManager SP-change event until disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class CampButtonTip : MonoBehaviour {

	// Use this for initialization
	void OnEnable () {
        if (SpTipManager.spCount == 0)
        {
            // Zero scale hides the badge and leaves the object active, so its event subscription
            // stays live.
            transform.localScale = Vector3.zero;
        }
        else
        {
            transform.localScale = Vector3.one;
        }

        SpTipManager._setSp += Handle_setSp;
	}

    void Handle_setSp(int spCount)
    {
        if(spCount == 0)
        {
            transform.localScale = Vector3.zero;
        }
        else
        {
            transform.localScale = Vector3.one;
        }
    }

    void OnDisable()
    {
        SpTipManager._setSp -= Handle_setSp;
    }
    
}
