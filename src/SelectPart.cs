/*
 * Fills the selection panel for one role with its name, level, description and the best endless
 * score. It also routes the action button. At level 0 the button opens PlayerWakeUpBox for
 * summoning; at any other level it opens UpgradePart through modelBox. A role at level 0 is
 * displayed with the data of the next id.
 */
using UnityEngine;

public class SelectPart : MonoBehaviour
{
		public 	EasyFontTextMesh nameText;
		public 	EasyFontTextMesh levelText;
		public 	EasyFontTextMesh descText;
		public	ModelBox   modelBox;
		public 	UpgradePart upgradePart;
		public 	tk2dTextMesh topRecordText;
		public EasyFontTextMesh UpgradeTipText;
		public EasyFontTextMesh UpgradeText;
		
		private int modelId;
		private int showModelId;
		private int level;
		private int maxLevel;
		private int upgradeCount;
		private  string upgradeType;
			
		public 	void Init (int modelId)
		{
				this.modelId = modelId;
				level = IDTool.GetLevel (this.modelId);
				// At level 0 the next id is displayed, for example 300 shows 301.
				if (level == 0) {
						showModelId = modelId + 1;
				} else {
						showModelId = modelId;
				}
				nameText.text = ModelData.Instance.GetName (showModelId);
				levelText.text = ModelData.Instance.GetName (showModelId) + " LV." + ModelData.Instance.GetLevel (showModelId);
				descText.text = ModelData.Instance.GetDescription (showModelId);
				topRecordText.text = PlayerData.Instance.GetWuJinHighestScroe ().ToString ();	
				maxLevel = ModelData.Instance.GetMaxLevel (showModelId);
				// Button text: summon at level 0, upgrade below the max, full level at the max.
				// For example, level 2 of max 5 shows a tip of "3" remaining levels.
				if (level == 0) {
						UpgradeTipText.gameObject.SetActive (false);
						UpgradeText.text = "召唤";
				} else if (level < maxLevel) {					
						UpgradeTipText.gameObject.SetActive (true);
						UpgradeText.text = "升级";
						UpgradeTipText.text = (maxLevel - level).ToString ();
				} else {
						UpgradeTipText.gameObject.SetActive (false);
						UpgradeText.text = "满级";
				}
				
				// Stopping first keeps a repeated Init from overlapping the character voice.
				AudioManger.Instance.StopSound (AudioManger.SoundName.CharacterDisplay);
				AudioManger.Instance.PlaySound (AudioManger.SoundName.CharacterDisplay, modelId);
		}

		private  void UpgradeOnClick ()
		{
				AudioManger.Instance.PlaySound (AudioManger.SoundName.ButtonClick);
				if (level == 0) {
						// Passes the raw modelId; PlayerWakeUpBox adds one itself.
						PlayerWakeUpBox.Instance.InitData (modelId);
						UIController.Instance.Show (UIBoxType.PlayerWakeUpBox);
				} else {
						upgradePart.Init (modelId);
						modelBox.ChangeToUpgradePart ();
				}
		}

		private  void SkillBtnOnClick ()
		{	
				AudioManger.Instance.PlaySound (AudioManger.SoundName.ButtonClick);
				PlayerSkillBox.Instance.InitData (modelId);
				UIController.Instance.Show (UIBoxType.PlayerSkillBox);
		}
}
