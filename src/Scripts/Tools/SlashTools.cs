/*
 * Shared helpers: two debug switches that skip the tutorial and localization, loading a sprite by
 * name from Resources, fading a background image to a given alpha, swapping fonts for Chinese, and
 * turning Unix seconds into local time.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Holoville.HOTween;

//常用工具
public static class SlashTools
{
    //跳过教学和本地化（调试用）
    public static bool cancelTutorial = false;
    public static bool cancelLocalization = false;

    //按名称设置图片
    public static void SetSprite(Image image, string spriteName)
    {
        image.sprite = Resources.Load<Sprite>("Sprites/" + spriteName);
    }

    //背景渐变到指定透明度，0为关闭
    public static IEnumerator BackGroundSwitch(Image backGround, float alpha)
    {
        // The image is enabled before the fade so a hidden image can fade in, and disabled only
        // after the 0.25 s wait so a fade-out stays visible.
        if (alpha > 0)
        {
            backGround.enabled = true;
        }
        Color c = backGround.color;
        c.a = alpha;
        HOTween.To(backGround, 0.25f, "color", c);
        yield return new WaitForSeconds(0.25f);
        if (alpha <= 0)
        {
            backGround.enabled = false;
        }
    }

    //中文时切换字体
    public static void SwitchFont(GameObject target)
    {
        if (Application.systemLanguage == SystemLanguage.Chinese && !cancelLocalization)
        {
            // The path is built from the language's name, so on a Chinese system the font is
            // loaded from Font/Chinese.
            Font font = Resources.Load<Font>("Font/" + Application.systemLanguage);
            foreach (Text text in target.GetComponentsInChildren<Text>(true))
            {
                text.font = font;
            }
        }
    }

    public static DateTime UnixTimeStampToDateTime(int seconds)
    {
        return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(seconds).ToLocalTime();
    }
}
