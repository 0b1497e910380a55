/*
 * Hides the newbie package offer and this object's Image, either in Awake when PlayerData already
 * reports the package or when MenuManager raises the purchase event while this is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class PackageGroup : MonoBehaviour
{
    Image thisImage;
    public GameObject newbiePackage;
    void Awake()
    {
        thisImage = GetComponent<Image>();

        if (PlayerData.HasNewBiePackage())
        {
            newbiePackage.SetActive(false);
            thisImage.enabled = false;
        }
        
    }

    void OnEnable()
    {
        MenuManager._purchaseNewBiePackage += Handle_purchaseNewBiePackage;
    }

    void Handle_purchaseNewBiePackage()
    {
        newbiePackage.SetActive(false);
        thisImage.enabled = false;
    }

    void OnDisable()
    {
        MenuManager._purchaseNewBiePackage -= Handle_purchaseNewBiePackage;
    }
}
