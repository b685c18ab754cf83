using Framework;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pauses the game behind a hint panel offering a rewarded ad for low HP, VP or thirst, then grants
/// the reward when the ad result arrives. Each Low method does nothing while deathflag is set.
/// Otherwise it shows HintPanel, sets its text, raises a pending flag and sets Time.timeScale to 0.
/// CloseHintPanel asks the Android side to show the award ad. Call_back hides the panel, resumes
/// time and applies each pending reward through PlayerDataManager. XBtn resumes and clears the
/// flags without rewarding.
/// </summary>
public class UIAdPanelScirpt : MonoBehaviour
{
    public static UIAdPanelScirpt Instance;
    public GameObject UpgradePanel;
    public GameObject HintPanel;
    public Text Hint_Text;
    private bool VP;
    private bool Thirsty;
    public bool deathflag;
    private bool HP;
    public bool hpLowEnable = true;

    public void Awake()
    {
        // The first instance to wake keeps the static slot; later ones do not replace it.
        if (Instance == null)
        {
            Instance = this;
        }
    }

    private void Start()
    {
        VP = false;
        Thirsty = false;
        deathflag = false;
        HP = false;
        hpLowEnable = true;
    }

    //升级面板
    public void CloseUpgradePanel()
    {
        UpgradePanel.SetActive(false);
    }

    public void HPLow()
    {
        //死亡状态 不显示 特待系统
        if (deathflag == false)
        {
            HintPanel.SetActive(true);
            Hint_Text.text = "危险，观看视频增加生命值！";
            HP = true;
            // A time scale of 0 stops scaled time and physics until Call_back or XBtn sets it back
            // to 1.
            Time.timeScale = 0f;
            // Only HPLow clears hpLowEnable in this class; Start sets it true again.
            hpLowEnable = false;
        }

    }

    //提示面板
	public void VPLow()
	{
        //死亡状态 不显示 特待系统
        if (deathflag == false)
        {
            //广告系统
            HintPanel.SetActive(true);
            Hint_Text.text = "太渴了，观看视频喝水！";
            VP = true;
            Time.timeScale = 0f;
        }
    }

    //提示面板
	public void ThirstyLow()
	{
        //死亡状态 不显示 特待系统
        if (deathflag == false)
        {
            //广告系统
            HintPanel.SetActive(true);
            Hint_Text.text = "太饿了，观看视频吃东西！";
            Thirsty = true;
            Time.timeScale = 0f;
        }
    }

    //关闭广告
    public void CloseHintPanel()
    {
        AdvertisingSystem.ADShowAward("1");

    }

    //激励广告返回函数
    public void Call_back()
    {
        HintPanel.SetActive(false);
        Time.timeScale = 1f;
        // Flags add up: if VPLow and ThirstyLow both fired before this callback, both rewards are
        // granted here.
        if(VP == true)
        {
            PlayerDataManager.Instance.AddVP();
            VP = false;
        }

        if (Thirsty == true)
        {
            PlayerDataManager.Instance.AddThirsty();
            Thirsty = false;
        }

        if (HP == true)
        {
            PlayerDataManager.Instance.AddHP();
            HP = false;
        }
    }

    public void XBtn()
    {
        HintPanel.SetActive(false);
        Time.timeScale = 1f;
        VP = false;
        Thirsty = false;
        HP = false;
    }
}
