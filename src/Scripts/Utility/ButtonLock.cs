/*
 * Locks a menu entry until the player's progress reaches targetID. It uses target-level or
 * team-level progress depending on _type.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonLock : MonoBehaviour {

    public type _type;

    public int targetID;
    public GameObject[] objects;
    public Button button;
    public Text[] texts;
    public Image[] images;
    public enum type {targetLevel,teamLevel}

    // Use this for initialization
    void Start()
    {
        // With the tutorial cancelled, the component deactivates its GameObject without checking
        // progress.
        if (!SlashTools.cancelTutorial)
        {
            int temp = 0;
            switch (_type)
            {
                case type.targetLevel:
                    temp = Manager.TargetLevel;
                    break;
                case type.teamLevel:
                    temp = TeamLevelManager.teamLevel;
                    break;
            }



            // Below the threshold, the listed objects are hidden, the texts, images and button are
            // greyed, and the button is disabled. At or above the threshold, this GameObject is
            // deactivated instead.
            if (temp< targetID)
            {
                foreach (var obj in objects)
                {
                    obj.SetActive(false);
                }
                foreach (var text in texts)
                {
                    text.color = Color.gray;
                }
                foreach (var image in images)
                {
                    image.color = Color.gray;
                }
                if (button)
                {
                    button.enabled = false;
                    button.GetComponent<Image>().color = Color.gray;
                }


            }
            else
            {
                gameObject.SetActive(false);
            }
        }
        else
        {
            gameObject.SetActive(false);
        }
       
    }

}
