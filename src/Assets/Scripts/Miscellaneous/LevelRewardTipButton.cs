/*
 * Gives a reward tip a press-and-hold preview. On Down it shows the EquipDisplayer over this tip
 * with the equipment whose prefab name matches this object's name, and Up hides it. Tips named
 * "slot" are ignored.
 */
using UnityEngine;

//LevelInfoSwitch内装备预设的展示tip
public class LevelRewardTipButton : MonoBehaviour
{
    //展示装备属性的面板
    public EquipDisplayer displayer;

	void Awake()
	{

	}

    /// <summary>
    /// This object's name must match a prefab under Resources/Equips that carries an Equips
    /// component.
    /// </summary>
    public void Down()
    {
        if (gameObject.name != "slot")
        {
            //物品信息提示显示
            displayer.gameObject.SetActive(true);
            //定位到所需跟随（上文物品图片）
            displayer.transform.position = new Vector3(transform.position.x, displayer.transform.position.y, 0);
            //根据物品名称加载具体物品
            displayer.Display(Resources.Load<GameObject>("Equips/" + this.gameObject.name).GetComponent<Equips>(), 0);

            //帮助提示监测
            HelpManager.OnDisableTip(MouseType.mouseDown);
        }
		
    }

    public void Up()
    {
		//不是空格
		if(gameObject.name != "slot")
		{
			//关闭提示
			displayer.gameObject.SetActive(false);

            //帮助提示监测
            HelpManager.OnDisableTip(MouseType.mouseUp);
		}
    }
}
