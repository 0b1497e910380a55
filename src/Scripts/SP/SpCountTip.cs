/*
 * Shows the stored SP count as a number badge, hidden whenever the count is zero or less. The Text
 * is found in Awake, which runs before OnEnable, so the first refresh can use it. After that, each
 * SpTipManager change event updates the text and visibility.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpCountTip : MonoBehaviour {

    Text count;

	// Use this for initialization
    void Awake()
    {
        count = GetComponentInChildren<Text>();
    }

    void OnEnable()
    {
        if(SpTipManager.spCount > 0)
        {
            count.text = SpTipManager.spCount.ToString();
            transform.localScale = Vector3.one;
        }

        else
        {
            transform.localScale = Vector3.zero;
        }

        SpTipManager._setSp += Handle_setSp;
    }

    void Handle_setSp (int spCount)
    {
        // The text is updated even when the badge is being hidden, so it is already correct when
        // the badge reappears.
        count.text = spCount.ToString();
        
        if (spCount <= 0)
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
