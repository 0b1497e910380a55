/*
 * Shows the parent player's level as two digits and fills an image by exp over targetExp,
 * refreshing every frame. For example, level 3 shows "03".
 */
using UnityEngine;
using UnityEngine.UI;

public class ExpSlider : MonoBehaviour
{
    Players player;
    public Text lvText;
    public Image slider;

    void Awake()
    {
        player = GetComponentInParent<Players>();
    }

    void Start()
    {
        lvText.text = player.player.lv.ToString("00");
        slider.fillAmount = player.player.exp / player.player.targetExp;
    }

    void Update()
    {
        lvText.text = player.player.lv.ToString("00");
        slider.fillAmount = player.player.exp / player.player.targetExp;
    }
}
