/*
 * Runs the popup that summons a locked role. InitData must be called before Show, as SelectPart
 * does. For ids in hundreds 2 to 5, the popup charges in-game items such as coins or jewels. For
 * hundreds 6 and 7, it shows a buy layout and pays through PayBuildPayManage. Every successful
 * path ends in SetPlayerData, which hides the box and records the new model state. Instance is
 * assigned only in Init, so other code can reach the box only after Init has run.
 */
using UnityEngine;
using DG.Tweening;
using PayBuild;


public class PlayerWakeUpBox:UIBoxBase 
{
		[HideInInspector]
		public  static   PlayerWakeUpBox Instance;
		public   tk2dSprite IconSprite;
		public   tk2dSprite RoleSprite;
		public   EasyFontTextMesh NameText;
		public   EasyFontTextMesh DescText;
		public   Transform ContentTran;
		public   GameObject GetContent;
		public   GameObject BuyContent;
		public   tk2dSprite UpdateTypeSprite;
		public   tk2dTextMesh UpdateCountText;
		public EasyFontTextMesh TipText;
		public EasyFontTextMesh BuyText;
		public EasyFontTextMesh TitleText;
		public   GameObject BuyBtn;
		public   GameObject CancelBtn;
		public   GameObject CloseBtn;
		public tk2dSprite  CloseSprte;

		private float playTime = 0.4f;
		private int showModelId;
		private Vector3 hidePos = new Vector3 (0, 1000, 0);
		private PlayerData.ItemType upgradeType;
		private int upgradeCount;
		/// <summary>
		/// "Name" is replaced with the role's name when the description is built.
		/// </summary>
		private string  descStr = "召唤Name，冲击最高分。";

		public   override void Init ()
		{
				Instance = this;
		}

		public void InitData (int modelId)
		{
				// The popup shows the entry one above the passed id, for example 300 becomes 301.
				showModelId = modelId + 1;
				IconSprite.SetSprite (ModelData.Instance.GetPlayerIcon (showModelId));
				RoleSprite.SetSprite ("role_" + PlayerData.Instance.GetPlayerSkillNameByModelId (showModelId));
				DescText.text = descStr.Replace ("Name", ModelData.Instance.GetName (showModelId));
				upgradeType = ModelData.Instance.GetUpgradeType (showModelId);
				upgradeCount = ModelData.Instance.GetUpgradeCount (showModelId);
				// Picks the layout by hundreds, for example 612 / 100 = 6 gives the buy layout.
				// Values outside 2 to 7 leave the content objects as they were.
				switch (modelId / 100) {
				case 2:
				case 3:
				case 4:
				case 5:
						ContentTran.localPosition = new Vector3 (0, -60, 0);
						TipText.gameObject.SetActive (false);
						GetContent.SetActive (true);
						BuyContent.SetActive (false);
						UpdateTypeSprite.SetSprite (ModelData.Instance.GetUpgradeTypeSprite (showModelId));
						UpdateCountText.text = upgradeCount.ToString ();
						break;
				case 6:
				case 7:
						ContentTran.localPosition = new Vector3 (0, -70, 0);
						TipText.gameObject.SetActive (true);
						GetContent.SetActive (false);
						BuyContent.SetActive (true);
						// Tip, buy text and title all read the OneKeyWakeUp pay entry, the same
						// one that ZhaohuanOnClick pays with.
						TipText.text = PayTipsData.Instance.GetTipText ((int)PayItemType.OneKeyWakeUp);
						BuyText.text = PayTipsData.Instance.GetBuyText ((int)PayItemType.OneKeyWakeUp);
						break;
				}
				TitleText.text = PayTipsData.Instance.GetName ((int)PayItemType.OneKeyWakeUp);
		}

		public   override void  Show ()
		{
				// Runs before the box appears, so pay-version hint and button text overwrite what
				// InitData wrote.
				PayVersionSetting ();
				AudioManger.Instance.PlaySound (AudioManger.SoundName.CashMachine);
				gameObject.SetActive (true);
				// Stops a pending hide tween so its HideCallBack cannot deactivate the box right
				// after it reopens.
				transform.DOKill ();
				// High quality scales the box up from zero in place. Otherwise it slides from y =
				// 1000 to the centre at full scale.
				if (QualitySetting.IsHighQuality) {
						transform.localPosition = Vector3.zero;
						transform.localScale = Vector3.zero;
						transform.DOScale (Vector3.one, playTime).SetEase (Ease.OutElastic);	
				} else {
						transform.localScale = Vector3.one;
						transform.localPosition = hidePos;
						transform.DOLocalMove (Vector3.zero, playTime).SetEase (Ease.OutBack);
				}
				UIBlackBGController.Instance.ShowBlackBG (UIBoxType.PlayerWakeUpBox, 0f, 0.5f);
		}

		public   override void Hide ()
		{
				transform.DOKill ();
				// Slides out to y = -1000, the opposite side from where the low-quality show
				// starts, and deactivates only when the tween ends.
				transform.DOLocalMove (-hidePos, playTime).SetEase (Ease.InOutBack).OnComplete (HideCallBack);
				UIController.Instance.Hide (UIBoxType.PlayerWakeUpBox);
				UIBlackBGController.Instance.HideBlackBG (UIBoxType.PlayerWakeUpBox, 0F);
				UIEventLayerController.Instance.SetEventLayer (UIEventLayer.UI);
		}

		private void HideCallBack ()
		{
				gameObject.SetActive (false);
		}

		private void PayVersionSetting ()
		{
				if (PlayerData.Instance.GetPayVersionEnable ()) {
						PayJsonDataHelperMethod.SetHintText (PayJsonType.OneKeyWakeUp, TipText);
						// The hint text may contain "XX", which is replaced with the role's name.
						TipText.text = TipText.text.Replace ("XX", ModelData.Instance.GetName (showModelId));
						PayJsonDataHelperMethod.SetCloseBtnSprite (PayJsonType.OneKeyWakeUp, CloseSprte);
						// float.Parse throws if the cost string is not a number.
						float price = float.Parse (PayTipsData.Instance.GetCost (PayItemType.OneKeyWakeUp));
						BuyText.text = PayJsonData.Instance.GetButtonText (PayJsonType.OneKeyWakeUp, price);
				}
				// On DianXin, ids 6 and 7 get separate Buy and Cancel buttons and no Close button.
				// The early return skips the default layout below.
				if (PlatformSetting.Instance.PlatformType == PlatformItemType.DianXin) {
						if (showModelId / 100 == 6 || showModelId / 100 == 7) {
								BuyBtn.SetActive (true);
								CancelBtn.SetActive (true);
								CloseBtn.SetActive (false);
								BuyBtn.transform.localPosition = new Vector3 (100, -270, 0);
								CancelBtn.transform.localPosition = new Vector3 (-100, -270, 0);
								BuyBtn.GetComponent<BoxCollider> ().size = new Vector3 (200, 80, 0);
								BuyBtn.GetComponent<BoxCollider> ().center = Vector3.zero;
								return;
						}
				}
				// Default layout: one centred Buy button whose collider is 400 by 300 and shifted
				// up 100, so it covers area above the button as well.
				BuyBtn.SetActive (true);
				CancelBtn.SetActive (false);
				CloseBtn.SetActive (true);
				BuyBtn.transform.localPosition = new Vector3 (0, -270, 0);
				BuyBtn.GetComponent<BoxCollider> ().size = new Vector3 (400, 300, 0);
				BuyBtn.GetComponent<BoxCollider> ().center = new Vector3 (0, 100, 0);
		}

		private void CloseBtOnClick ()
		{
				AudioManger.Instance.PlaySound (AudioManger.SoundName.CloseBtClick);
				Hide ();
		}

		private void ZhaohuanOnClick ()
		{
				// Roles in hundreds 6 and 7 are bought with a real payment. The result arrives in
				// GetPlayerPayCallBack.
				if (showModelId / 100 == 6 || showModelId / 100 == 7) {
						AudioManger.Instance.PlaySound (AudioManger.SoundName.CashMachine);
						PayBuildPayManage.Instance.Pay (11, GetPlayerPayCallBack);
						return;
				}
				// When the player holds fewer items than the cost, a gift box is offered. Item
				// types other than Coin and Jewel do nothing here.
				if (upgradeCount > PlayerData.Instance.GetItemNum (upgradeType)) {
						if (upgradeType == PlayerData.ItemType.Coin) {
								GiftBox.Instance.Show (GiftType.CoinGift, GiftBoxCallBack);
						} else if (upgradeType == PlayerData.ItemType.Jewel) {
								GiftBox.Instance.Show (GiftType.JewelGift, GiftBoxCallBack);
						}
						return;
				}
				AudioManger.Instance.PlaySound (AudioManger.SoundName.CashMachine);
				PlayerData.Instance.ReduceItemNum (upgradeType, upgradeCount);
				SetPlayerData ();
		}

		private void SetPlayerData ()
		{	
				Hide ();
				PlayerData.Instance.UpdateModelState (showModelId);
				CollectInfoEvent.SendEvent (CollectInfoEvent.EventType.Player_WakeUp, new string[2]{"角色召唤",ModelData.Instance.GetName (showModelId)+"_"+showModelId});
		}

		private void GiftBoxCallBack ()
		{
				// Runs after the gift box reports back, and deducts the cost the same way as the
				// direct path.
				PlayerData.Instance.ReduceItemNum (upgradeType, upgradeCount);
				SetPlayerData ();
		}
		
		private void GetPlayerPayCallBack (string result)
		{
				// Only the exact string "Success" unlocks the role. Any other result leaves the
				// box open and unchanged.
				if (result.CompareTo ("Success") == 0) {
					SetPlayerData ();
						CollectInfoEvent.SendEvent (CollectInfoEvent.EventType.Purchase_OneKeyWakeUp, new string[2]{"一键召唤",ModelData.Instance.GetName (showModelId)+"_"+showModelId});
				}
		}

		public   override void Back ()
		{
				AudioManger.Instance.PlaySound (AudioManger.SoundName.CloseBtClick);
				Hide ();
		}
}
