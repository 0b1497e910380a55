using UnityEngine;
using UnityEngine.UI;

//背包格子
public class InventroySlot : MonoBehaviour
{
    public Image star;

    public int GetStar()
    {
        return PlayerPrefs.GetInt(gameObject.name + "Star");
    }
}
