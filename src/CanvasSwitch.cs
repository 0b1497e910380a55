using UnityEngine;

public class CanvasSwitch : MonoBehaviour
{

    private RectTransform myCanvas;                         //画板

    void Awake()
    {
        myCanvas = this.GetComponent<RectTransform>();      //画板
        float mathf = (float)Screen.width / (float)Screen.height;
        myCanvas.sizeDelta = new Vector2(myCanvas.sizeDelta.y * mathf, myCanvas.sizeDelta.y);//自适应
    }
}
