/*
 * Runs the character settings screen. MenuManager._playerSet switches modes by setting this
 * camera's depth to 2 or -1 and toggling playerInfos, while _playerSelector toggles the backGround
 * overlay. Each of the Info, Skill and Equip tabs moves its own panel under displayRoot and the
 * other two under itemSwitchGroup. It then opens only that panel's "Group" child, recolours the
 * tab labels, shows or hides the class banner and small info, and lowers the chosen tab button.
 * Start records the button heights that SwitchItemButton uses.
 */
using Holoville.HOTween;
using UnityEngine;
using UnityEngine.UI;

public class MyPlayerSettings : MonoBehaviour
{
	//关卡选择时，buttonHidden(buttonOpen)
	public GameObject playerGroup;
    //当角色被选择时，PlayerInfo可以开关
    public GameObject playerInfos;
    //切换单机和辅助模式的黑屏遮罩
    public GameObject backGround;
    //开启和关闭入口
    public GameObject characterInfo;
    public GameObject characterSkill;
    public GameObject characterEquip;
    //预设父物体
    public Transform switchGroup;
    //存放UI
    public Transform itemSwitchGroup;
    //展示根物体
    public Transform displayRoot;
    PlayerSmallInfoSwitch playerSmallInfo;
    PlayerClassSwitch playerClassSwitch;
    //装备按钮
    public Text invertoryText;
    public Text skillsText;
    public Text characterText;
    /// <summary>
    /// Tab buttons; their names must contain "Player", "Skills" or "Inventory" for SwitchItemButton
    /// to find the selected one.
    /// </summary>
    public Transform[] buttons;
    /// <summary>
    /// Resting y for every tab button, taken from buttons[0] in Start; the selected tab sits 10
    /// units lower.
    /// </summary>
    float buttonStartY;
    float buttonTargetPosY;

    //激活文字的颜色
    public Color activateColor;
    public Color disableColor;

    /// <summary>
    /// Camera on this same GameObject, whose depth SwitchPlayerSet changes.
    /// </summary>
    new Camera camera;

	// Use this for initialization
	void Awake ()
	{
        playerSmallInfo = GetComponentInChildren<PlayerSmallInfoSwitch>();
        playerClassSwitch = GetComponentInChildren<PlayerClassSwitch>();

        backGround.SetActive(false);
        camera = GetComponent<Camera>();
	}

    void Start()
    {
        //默认开始为他人模式
        SwitchPlayerSet(false);

		// All buttons use buttons[0]'s y as their rest height; for example, a rest y of 40 gives a
		// selected y of 30.
		buttonStartY = buttons[0].localPosition.y;
		buttonTargetPosY = buttonStartY - 10;
    }

	private void OnEnable()
	{
		//响应PlayerSet委托
		MenuManager._playerSet += Handle_playerSet;
        MenuManager._playerSelector += Handle_playerSelector;
	}

    void Handle_playerSelector (bool isOpen)
    {
        backGround.SetActive(isOpen);
    }

	void Handle_playerSet (bool isOpen)
	{
        //根据PlayerSet的不同选择，使该组件内的物体激活或关闭
        SwitchPlayerSet(isOpen);
	}

	private void OnDisable()
	{
		//注销委托
		MenuManager._playerSet -= Handle_playerSet;
        MenuManager._playerSelector -= Handle_playerSelector;
	}

    void SwitchPlayerSet(bool isOpen)
    {
        if (isOpen == true)
        {
            //切换播放模式时，相机切换遮挡层级
            camera.depth = 2;

			playerInfos.SetActive(true);
        }
        else
        {
            camera.depth = -1;

            playerInfos.SetActive(false);
        }
    }

    //buttonSet 用于 : 当Settings选择角色时，角色属性与技能界面关闭；当关卡详情选择角色时，显示
    public void CharacterButton(bool isTest)
    {
        // isTest and its negation go to the two events, so they always receive opposite flags. The
        // click sound plays only when isTest is false.
        MenuManager.OnPlayerSet(isTest);
        MenuManager.OnPlayerSelector(!isTest);

        //音效
        if (isTest == false)
        {
            AudioManager.OnAudioPlay("Button01", 1.0f, 1.0f);
        }
    }

    /// <summary>
    /// Info tab: character info is displayed, the small info panel closes, the class banner slides
    /// in, and MenuManager is told of the click.
    /// </summary>
    public void InfoButton()
    {
 		//装备添加为父物体Settings下一层级，而不是播放器展示窗中
 		characterInfo.transform.SetParent(displayRoot);
 		characterSkill.transform.SetParent(itemSwitchGroup);
 		characterEquip.transform.SetParent(itemSwitchGroup);
 
 		characterInfo.transform.FindChild("Group").gameObject.SetActive(true);
 		characterSkill.transform.FindChild("Group").gameObject.SetActive(false);
 		characterEquip.transform.FindChild("Group").gameObject.SetActive(false);

        playerSmallInfo.Close();

        AudioManager.OnAudioPlay("BagOpen", 1.0f, 1.5f);

        //颜色激活

        invertoryText.color = disableColor;
        skillsText.color = disableColor;
        characterText.color = activateColor;

        playerClassSwitch.Show();

        SwitchItemButton("Player");

        MenuManager.OnPlayerInfoButtonClick();
    }

    /// <summary>
    /// Skill tab: the same layout swap as InfoButton with the skill panel in front, after which the
    /// help guide is notified.
    /// </summary>
    public void SkillButton()
    {
		//装备添加为父物体Settings下一层级，而不是播放器展示窗中
		characterInfo.transform.SetParent(itemSwitchGroup);
		characterSkill.transform.SetParent(displayRoot);
		characterEquip.transform.SetParent(itemSwitchGroup);

		characterSkill.transform.FindChild("Group").gameObject.SetActive(true);
		characterInfo.transform.FindChild("Group").gameObject.SetActive(false);
		characterEquip.transform.FindChild("Group").gameObject.SetActive(false);

        playerSmallInfo.Close();

         AudioManager.OnAudioPlay("BagOpen", 1.0f, 1.5f);

         //颜色激活

          invertoryText.color = disableColor;
          skillsText.color = activateColor;
          characterText.color = disableColor;

          playerClassSwitch.Show();

          SwitchItemButton("Skills");

          //帮助引导
          HelpManager.OnPlayerSkillButtonClick();
    }
    /// <summary>
    /// Equip tab: the only tab that shows the small info panel and slides the class banner back
    /// out.
    /// </summary>
    public void EquipButton()
    {
		//装备添加为父物体Settings下一层级，而不是播放器展示窗中
		characterInfo.transform.SetParent(itemSwitchGroup);
		characterSkill.transform.SetParent(itemSwitchGroup);
		characterEquip.transform.SetParent(displayRoot);

		characterEquip.transform.FindChild("Group").gameObject.SetActive(true);
		characterInfo.transform.FindChild("Group").gameObject.SetActive(false);
		characterSkill.transform.FindChild("Group").gameObject.SetActive(false);

        playerSmallInfo.Show();

        AudioManager.OnAudioPlay("BagOpen", 1.0f, 1.5f);

        //颜色激活
        invertoryText.color = activateColor;
        skillsText.color = disableColor;
        characterText.color = disableColor;

        playerClassSwitch.Close();

        SwitchItemButton("Inventory");

        
    }

    /// <summary>
    /// Transform.ToString returns the object name followed by its type, so matching is by substring
    /// of the name. A button whose name contains two tab keys is lowered for both.
    /// </summary>
    void SwitchItemButton(string name)
    {
        foreach (Transform button in buttons)
        {
            if(button.ToString().Contains(name))
            {
                button.localPosition = new Vector3(button.localPosition.x, buttonTargetPosY, button.localPosition.z);
            }
            else
            {
                button.localPosition = new Vector3(button.localPosition.x, buttonStartY, button.localPosition.z);
            }
        }
    }
}
