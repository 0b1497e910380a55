/*
 * Keeps the SP count in PlayerPrefs under "SpCount" and raises a static event whenever SetSp
 * changes it.
 */
using UnityEngine;

public class SpTipManager : MonoBehaviour {

    public delegate void SetSpHandler(int spCount);
    public static event SetSpHandler _setSp;

    public static int spCount
    {
        get
        {
            // Reads PlayerPrefs on every access, which gives 0 when the key has never been saved.
            return PlayerPrefs.GetInt("SpCount");
        }
    }

    //加减体力
   public static void SetSp(int add , int cost)
    {
        int sp = spCount;
        sp += add;
        sp -= cost;
        // Clamps at zero: 3 plus 0 minus 5 gives -2, which is stored as 0.
        if(sp <=0)
        {
            sp = 0;
        }

        // Listeners are notified before the value is saved, so a handler that reads spCount during
        // the event still sees the old value.
        OnSetSp(sp);
        PlayerPrefs.SetInt("SpCount" , sp);
    }

    public static void OnSetSp(int spCount)
    {
        if(_setSp!=null)
        {
            _setSp(spCount);
        }
    }
	
}
