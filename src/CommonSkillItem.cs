using UnityEngine;

/// <summary>
/// One common skill row of the skill box: shows that skill's level for the model.
/// </summary>
public class CommonSkillItem : MonoBehaviour
{
    public EasyFontTextMesh levelText;

    public void Init(int modelId, PlayerData.SkillItemType type)
    {
        levelText.text = "LV." + SingletonBase<PlayerData>.Instance.GetPlayerSkillLevel(modelId, type);
    }
}
