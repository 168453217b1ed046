/*
 * Dialog for one model's skills. Show slides it in from off-screen behind the shared black
 * backdrop. InitData fills four common-skill rows and passes the model to the own-skill panel.
 * Hide and Back fade the backdrop, slide the dialog out and deactivate it once the move ends. Init
 * sets the static Instance for both this box and its own-skill panel.
 */
using UnityEngine;
using DG.Tweening;

public class PlayerSkillBox : UIBoxBase
{
    [HideInInspector]
    public static PlayerSkillBox Instance;
	int modelId;
	public Transform CommonSkillTran;
	public PlayerOwnSkill playerOwnSkill;
    /// <summary>
    /// Index i fills the child named CommonSkillItem plus i, so this order maps to children
    /// CommonSkillItem0 through CommonSkillItem3.
    /// </summary>
    PlayerData.SkillItemType[] commonSkillTypes = { 
                                                      PlayerData.SkillItemType.Magnet, 
                                                      PlayerData.SkillItemType.Invincible,
                                                      PlayerData.SkillItemType.GoldenBottle,
                                                      PlayerData.SkillItemType.RedBottle
                                                  };

    float playTime = 0.4f;
    /// <summary>
    /// Off-screen spot 1000 units to the right, used as the start of Show and the end of Hide.
    /// </summary>
    Vector3 hidePos = new Vector3(1000, 0, 0);

    public override void Init()
    {
        Instance = this;
        playerOwnSkill.Init();
    }

    public override void Show()
    {
        gameObject.SetActive(true);
        UIBlackBGController.Instance.ShowBlackBG(UIBoxType.PlayerSkillBox);
        transform.localPosition = hidePos;
        AudioManger.Instance.StopSound(AudioManger.SoundName.CharacterDisplay);
        AudioManger.Instance.PlaySound(AudioManger.SoundName.SkillUI);
        // Stops any running tween on this transform, such as an unfinished Hide whose OnComplete
        // would otherwise deactivate the box after it reappears.
        DOTween.Kill(transform);
        transform.DOLocalMove(Vector3.zero, playTime).SetEase(Ease.OutElastic);
    }

    public override void Hide()
    {
        AudioManger.Instance.StopSound(AudioManger.SoundName.SkillUI);
        UIBlackBGController.Instance.HideBlackBG(UIBoxType.PlayerSkillBox);
        UIController.Instance.Hide(UIBoxType.PlayerSkillBox);
        MonoSingletonBase<UIEventLayerController>.Instance.SetEventLayer(UIEventLayer.UI);
        // The box is deactivated only after the slide-out completes.
        transform.DOLocalMove(hidePos, playTime).SetEase(Ease.InOutBack).OnComplete(HideCallBack);
    }

    void HideCallBack()
    {
        gameObject.SetActive(false);
    }

    public override void Back()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);
        Hide();
    }

    public void InitData(int modelId)
    {
		this.modelId = modelId;
        InitCommonSkillData();
        InitOwnSkillData();
    }

    void InitCommonSkillData()
    {
        for (int i = 0; i < commonSkillTypes.Length; i++)
        {
            // FindChild looks the row up by name; if the name is absent it returns null and the
            // GetComponent call throws.
            CommonSkillTran.FindChild("CommonSkillItem" + i).GetComponent<CommonSkillItem>().Init(modelId, commonSkillTypes[i]);
        }
    }

    void InitOwnSkillData()
    {
		playerOwnSkill.InitData(modelId);
    }

    void CloseBtnOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);
        Hide();
    }
}
