using UnityEngine;
using UnityEngine.UI;

public class CampButtonTip : MonoBehaviour {

	// Use this for initialization
	void OnEnable () {
        if (SpTipManager.spCount == 0)
        {
            transform.localScale = Vector3.zero;
        }

        SpTipManager._setSp += Handle_setSp;
	}

    void Handle_setSp(int spCount)
    {
        if(spCount == 0)
        {
            transform.localScale = Vector3.zero;
        }
    }

    void OnDisable()
    {
        SpTipManager._setSp -= Handle_setSp;
    }
    
}
