/*
 * Runs the upgrade panel for an owned role. Init reads the current and max level and derives
 * maxModelId. It then fills either the comparison view (current versus next stats and the next
 * level's cost) or the full-level view. A normal upgrade increments modelId, saves it and re-runs
 * Init. One-key full level opens OneKeyFullLevelBox; on a "Success" result,
 * UpgradeToFullLevelCallBack grants two gifts and jumps straight to maxModelId. Instance is set on
 * every Init call.
 */
using UnityEngine;

public class UpgradePart : MonoBehaviour
{
		[HideInInspector]
		public  static  UpgradePart Instance;
		public 	ModelBox modelBox;
		public 	tk2dSprite roleIconSprite;
		public 	EasyFontTextMesh roleNameText;
		public 	EasyFontTextMesh levelText;
		public 	tk2dTextMesh upgradeCountText;
		public 	tk2dSprite upgradeTypeSprite;
		public 	ProgressBar powerProgressBar;
		public 	ProgressBar coinProgressBar;
		public 	GameObject UpgradeBtn;
		public 	GameObject MaxLevelSprite;
		public 	GameObject FullLevelContent;
		public 	GameObject DescContent;
		public 	EasyFontTextMesh DescText;
		public 	GameObject PowerUpgradeContent;
		public 	GameObject PowerFullLevelContent;
		public 	GameObject CoinUpgradeContent;
		public 	GameObject CoinFullLevelContent;
		public 	EasyFontTextMesh PowerOriginalText;
		public 	EasyFontTextMesh PowerUpgradeText;
		public 	EasyFontTextMesh PowerFullLevelText;
		public 	EasyFontTextMesh CoinOriginalText;
		public 	EasyFontTextMesh CoinUpgradeText;
		public 	EasyFontTextMesh CoinFullLevelText;
		public EasyFontTextMesh SkillDescText;
 		public Transform GiftListTran;
		public BoxCollider FullLevelBtnCollider;
		public EasyFontTextMesh FullLevelText;
		private float curPower;
		private float nextPower;
		private float maxPower;
		private float curCoin;
		private float nextCoin;
		private float maxCoin;
		private int modelId;
		private int maxModelId;
		private int curLevel;
		private int maxLevel;
		private int upgradeCount;
		private PlayerData.ItemType upgradeType;
		
		public 	void Init (int modelId)
		{
				// Instance is refreshed each time Init runs, so it points at the panel that was
				// initialised last.
				Instance=this;
				this.modelId = modelId;
				curLevel = IDTool.GetLevel (this.modelId);
				maxLevel = ModelData.Instance.GetMaxLevel (modelId);
				// Keeps the hundreds part and sets the level part to maxLevel. For example,
				// modelId 203 with maxLevel 5 gives 200 + 5 = 205.
				maxModelId = modelId / 100 * 100 + maxLevel;
				roleIconSprite.SetSprite ("role_" + PlayerData.Instance.GetPlayerSkillNameByModelId (modelId));
				roleNameText.text = ModelData.Instance.GetName (modelId);
				levelText.text = "LV." + curLevel + "/" + maxLevel;
				SkillDescText.text = ModelData.Instance.GetSkillDesc(modelId);
				if (curLevel < maxLevel) {
						ShowFullLevelContent (false);
						curPower = ModelData.Instance.GetPower (modelId);
						// Stats for the next level are read from id modelId + 1, so ids must be
						// consecutive within a role.
						nextPower = ModelData.Instance.GetPower (modelId + 1);
						maxPower = ModelData.Instance.GetPower (maxModelId);
						curCoin = ModelData.Instance.GetCoinAddPercent (modelId);
						nextCoin = ModelData.Instance.GetCoinAddPercent (modelId + 1);
						maxCoin = ModelData.Instance.GetCoinAddPercent (maxModelId);
						PowerOriginalText.text = curPower.ToString ();
						PowerUpgradeText.text = nextPower.ToString ();
						// Coin bonus is stored as a fraction. For example, 0.15 is shown as "15%".
						CoinOriginalText.text = (curCoin * 100) + "%";
						CoinUpgradeText.text = (nextCoin * 100) + "%";
						// Bars show the current value relative to the max-level value.
						powerProgressBar.SetProgress (curPower / maxPower);
						coinProgressBar.SetProgress (curCoin / maxCoin);
						// The cost shown and charged is the one stored on the next level's id.
						upgradeType = ModelData.Instance.GetUpgradeType (modelId + 1);
						upgradeCount = ModelData.Instance.GetUpgradeCount (modelId + 1);
						upgradeTypeSprite.SetSprite (ModelData.Instance.GetUpgradeTypeSprite (modelId + 1));
						upgradeCountText.text = upgradeCount.ToString ();
 						SetFullLevelGiftData(); 	 
				} else {
						ShowFullLevelContent (true);
						maxPower = ModelData.Instance.GetPower (maxModelId);
						maxCoin = ModelData.Instance.GetCoinAddPercent (maxModelId);
						PowerFullLevelText.text = maxPower.ToString ();
						CoinFullLevelText.text = (maxCoin * 100) + "%";
						powerProgressBar.SetProgress (1);
						coinProgressBar.SetProgress (1);
						DescText.text = ModelData.Instance.GetDescription (maxModelId); 
				}
		}
		
		private void  SetFullLevelGiftData()
		{
				PayVersionSetting();
				
				// Fills gift slots 1 and 2, found as children named GiftItem1 and GiftItem2.
				for (int i=1; i<=2; i++) {
						Transform giftItem = GiftListTran.FindChild ("GiftItem" + i);
						giftItem.GetComponent<tk2dSprite> ().SetSprite(FullLevelGiftData.Instance.GetGiftIcon(i));
						giftItem.GetComponent<tk2dSprite> ().scale=new Vector3(0.8f,0.8f,0.8f);
            giftItem.FindChild("NameText").GetComponent<EasyFontTextMesh> ().text=FullLevelGiftData.Instance.GetGiftDesc(i) ;
						 giftItem.FindChild("CountText").GetComponent<tk2dTextMesh> ().text="X"+FullLevelGiftData.Instance.GetGiftCount(i) ;
            
				}      
		}
		
		/// <summary>
		/// true shows the full-level layout and false the upgrade layout. Each pair of objects is
		/// toggled opposite to the other.
		/// </summary>
		public 	void ShowFullLevelContent (bool flag)
		{
				UpgradeBtn.SetActive (!flag);
				MaxLevelSprite.SetActive (flag);
				FullLevelContent.SetActive (!flag);
				DescContent.SetActive (flag);
				PowerUpgradeContent.SetActive (!flag);
				PowerFullLevelContent.SetActive (flag);
				CoinUpgradeContent.SetActive (!flag);
				CoinFullLevelContent.SetActive (flag);
		}
		
		public 	void UpgradeToFullLevel ()
		{
				// Grants both full-level gifts with their item types and counts before jumping to
				// the max id.
				for (int i=1; i<=2; i++) {
						PlayerData.Instance.AddItemNum (FullLevelGiftData.Instance.GetItemType (i), FullLevelGiftData.Instance.GetGiftCount (i));
				}
				PlayerData.Instance.UpdateModelState (maxModelId);
				// Re-running Init with maxModelId rebuilds the panel for that id.
				Init (maxModelId);
		}
		
		private void PayVersionSetting ()
		{
				// Outside the pay version, the button collider and text keep their current state.
				if (PlayerData.Instance.GetPayVersionEnable ()) {
						if (!PayJsonData.Instance.GetIsActivedState (PayJsonType.OneKeyToFullLevel)) {
								FullLevelBtnCollider.enabled = false;
								FullLevelText.text = "满级奖励";
						} else {
								FullLevelBtnCollider.enabled = true;
								FullLevelText.text = "一键满级";
						}
				}
		}
		
		private void UpgradeOnClick ()
		{
				// When the player holds fewer items than the cost, a gift box is offered. Item
				// types other than Coin and Jewel do nothing.
				if (upgradeCount > PlayerData.Instance.GetItemNum (upgradeType)) {
						if (upgradeType == PlayerData.ItemType.Coin) {
								GiftBox.Instance.Show (GiftType.CoinGift, GiftBoxCallBack);
						} else if (upgradeType == PlayerData.ItemType.Jewel) {
								GiftBox.Instance.Show (GiftType.JewelGift, GiftBoxCallBack);
						}
				} else {
						AudioManger.Instance.PlaySound (AudioManger.SoundName.CashMachine);
						PlayerData.Instance.ReduceItemNum (upgradeType, upgradeCount);
						SetPlayerData ();
				}
		}
		
		private void SetPlayerData ()
		{
				// Advances to the next level's id, for example 203 becomes 204. The id is saved
				// and the panel rebuilt.
				modelId++;
				PlayerData.Instance.UpdateModelState (modelId);
				Init (modelId);
				CollectInfoEvent.SendEvent (CollectInfoEvent.EventType.Player_Upgrade, new string[2]{"角色升级",ModelData.Instance.GetName (modelId)+"_"+modelId});
		}

		private void GiftBoxCallBack ()
		{
				// Advances the level through SetPlayerData once the gift box reports back.
				SetPlayerData ();
		}
		
		public   void UpgradeToFullLevelOnClick ()
		{
				AudioManger.Instance.PlaySound (AudioManger.SoundName.CoinCollision);
				AudioManger.Instance.PlaySound (AudioManger.SoundName.MagnetBlink);
				// Hands the box the current id and this panel.
				OneKeyFullLevelBox.Instance.InitData (modelId, this);
				UIController.Instance.Show (UIBoxType.OneKeyFullLevelBox);
		}
		
		public void UpgradeToFullLevelCallBack(string result)
		{
				// Only the exact string "Success" grants the full level. Any other result is just
				// logged.
				if (result.CompareTo ("Success") == 0) {
						OneKeyFullLevelBox.Instance.Hide ();
						UpgradeToFullLevel ();
						CollectInfoEvent.SendEvent (CollectInfoEvent.EventType.Purchase_OneKeyFullLevel, new string[2]{"角色满级",ModelData.Instance.GetName (modelId)+"_"+modelId});
				} else {
						Debug.Log("支付失败");
				}
		}
}
