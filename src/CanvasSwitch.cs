/*
 * Resizes this object's RectTransform once on Awake so its width follows the screen's aspect ratio
 * and its height is kept.
 */
using UnityEngine;

public class CanvasSwitch : MonoBehaviour
{

    private RectTransform myCanvas;                         //画板

    void Awake()
    {
        myCanvas = this.GetComponent<RectTransform>();      //画板
        float aspect = (float)Screen.width / (float)Screen.height;
        // For example, a height of 1080 on a 1920x1080 screen gives a width of 1920.
        myCanvas.sizeDelta = new Vector2(myCanvas.sizeDelta.y * aspect, myCanvas.sizeDelta.y);//自适应
    }
}
