/*
 * Shows only the background object whose name equals the current level's background value and
 * hides every other one, then enlarges the whole set on roughly 4:3 screens.
 */
using UnityEngine;

public class BackGroundSwitch : MonoBehaviour {

    public GameObject[] backGrounds;

    void Awake()
    {
        foreach(GameObject go in backGrounds)
        {
            if(go.name == Manager.levelInfo.backGround.ToString())
            {
                go.SetActive(true);
            }

            else
            {
                go.SetActive(false);
            }
        }

        // Integer division makes this a loose 4:3 test: 1024x768 gives 256 == 256, so the
        // backgrounds are scaled up by 1.2.
        if (Screen.width / 4 == Screen.height / 3)
        {
            transform.localScale = Vector3.one * 1.2f;
        }
    }
}
