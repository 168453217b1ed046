/*
 * Runs the end-of-level results panel. Init slides the panel in and branches on
 * GameData.Instance.isWin. A loss only credits and animates score and coins. A win also credits
 * collected fruit, records stars and level progress, and prepares a four-slot reward box draw. The
 * Get button works in two stages: the first click runs ShowRewardEffect, which places the rolled
 * rewards in shuffled slots and credits the free one. A later click either starts the paid
 * purchase of the other three or reveals the bottom part. The navigation handlers then load a
 * scene, and all of them send the player to ModelBox when the gift-popup flag is set.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using PayBuild;

public class ScoreXunBaoBox : MonoBehaviour
{
		public tk2dTextMesh winScoreText;
		public tk2dTextMesh winCoinText;
		public EasyFontTextMesh winScorePercentText;
		public EasyFontTextMesh winCoinPercentText;
		public Transform starTran;
		public Transform fruitTran;
	
		//没通关
		public tk2dTextMesh loseScoreText;
		public tk2dTextMesh loseCoinText;
		public EasyFontTextMesh loseScorePercentText;
		public EasyFontTextMesh loseCoinPercentText;
		public GameObject WinContent;
		public GameObject LoseContent;
		private int starCount;
		private int curLevel;
		
		public Transform BottomPartTran;
		public Transform CloseBtnTran;
		public Transform GetBtnTran;
		public Transform RewardItem;

		/// <summary>
		/// These arrays are indexed by reward, not by display slot. Indices 0 to 2 are the
		/// purchasable rewards and index 3 is the free one. SetRandomRewardData maps each index to
		/// a shuffled slot.
		/// </summary>
		private PlayerData.ItemType[] itemTypeArr = new PlayerData.ItemType[4];
		private int[] itemCountArr = new int[4];
		/// <summary>
		/// Entry i is the GameRewardItemData on child "GameRewardItem" + i, bound in
		/// InitRewardData.
		/// </summary>
		private GameRewardItemData[] rewardDataArr = new GameRewardItemData[4];
		
		public EasyFontTextMesh TipText;
		public EasyFontTextMesh GetButtonText;
		public EasyFontTextMesh TitleText;
	
		public GameObject BuyBtn;
		public GameObject CancelBtn;
		public GameObject CloseBtn;
		public tk2dSprite CloseSprite;
		
		private string getStr = "点击抽取";
		private string buyStr = "全部购买";
		private string sureStr = "立即领取";
		/// <summary>
		/// After SetRandomRewardData runs, this holds the slot that received reward index 3,
		/// because that is the loop's last assignment. ShowRewardEffect then highlights it and
		/// plays its particles.
		/// </summary>
		private GameRewardItemData rewardData;
		/// <summary>
		/// Stays false until the draw animation finishes. GetBtnOnClick uses it to choose between
		/// starting the draw and the purchase or close step.
		/// </summary>
		private bool getRewardFlag = false;
		/// <summary>
		/// Set in SetRewardData. It decides whether the three remaining rewards are offered for
		/// purchase, and it changes the button labels and layout.
		/// </summary>
		private bool buyRewardFlag = false;
		/// <summary>
		/// SetDescData replaces the "N" with the star-count numeral.
		/// </summary>
		private string starStr = "N星        宝箱，奖品丰富";
		private string tipStr = "三星通关奖励有更高的几率抽到好东西哦！";
		
		[HideInInspector]
		public int scoreCount = 0;
		[HideInInspector]
		public int coinCount = 0;
		/// <summary>
		/// ShowBottomPart changes this to 0.3 and Init does not reset it, so a later Init on the
		/// same instance slides in faster.
		/// </summary>
		private float playTime = 0.4f;
		/// <summary>
		/// Off-screen start point for the panel. ShowBottomPart negates it so the bottom part
		/// enters from below.
		/// </summary>
		private Vector3 hidePos = new Vector3(0,1000,0);
		/// <summary>
		/// Set in SetStarData on the first clear past challenge level 2 in the pay-enabled LiBao
		/// build. While it is set, every navigation handler goes to the ModelBox UI instead.
		/// </summary>
		private bool isLiBaoVersionPopupPlayerGift = false;
		/// <summary>
		/// Set when this run raised the stored challenge level. NextLevelBtnOnClick passes it on
		/// through PayVersionController.isPopupNextLevelInfoBox.
		/// </summary>
		private bool isFirstPassThisLevel = false;
		public ParticleSystem PaticleLiHua;
		public EasyFontTextMesh StarCountText;
		public EasyFontTextMesh BoxTypeText;

		/// <summary>
		/// awardId picks the icon through RewardData. itemType is what gets credited to PlayerData.
		/// </summary>
		private struct FruitItem
		{
				public int awardId;
				public PlayerData.ItemType itemType;
				public int itemCount;
		}
	
		/// <summary>
		/// The flags are reset first because the same instance can show several results. On a win,
		/// SetStarData must run before SetRewardData, which reads starCount to choose the box and
		/// the reward roll.
		/// </summary>
		public void Init ()
		{
				isLiBaoVersionPopupPlayerGift = false;
				isFirstPassThisLevel = false;
				transform.localPosition = hidePos;
				transform.DOLocalMove (Vector3.zero, playTime, false).SetEase (Ease.OutBack);
				curLevel = PlayerData.Instance.GetSelectedLevel ();
				if (GameData.Instance.isWin) {
						WinContent.SetActive (true);
						LoseContent.SetActive (false);
						SetWinCoinData ();
						SetFruitData ();
						SetStarData ();
						SetRewardData ();
				} else {
						WinContent.SetActive (false);
						LoseContent.SetActive (true);
						SetLoseCoinData ();
						// On a win the back key is enabled later, in ShowBottomPart, once the
						// reward step is over.
						GameBackClickManage.Instance.AndroidBackKeyEnable = true;
				}
				TitleText.text = PayTipsData.Instance.GetName ((int)PayItemType.RewardGift);
				// The analytics event reports the level's win state and starCount together.
				CollectInfoEvent.SendEventWithCount (CollectInfoEvent.EventType.Level_, curLevel.ToString (), new string[4] { "关卡胜利情况", "Level_" + curLevel + "_" + GameData.Instance.isWin, "关卡星星数量", "Level_" + curLevel + "_" + starCount });
		}

		private void SetStarData ()
		{
				if (GameData.Instance.isWin) {
						// Stars earned this run come from MissionState rather than being computed
						// here.
						starCount = MissionState.Instance.MissionAlreadyGet;
						StartCoroutine ("ShowStarEffect");
						int currentMaxLevel = PlayerData.Instance.GetCurrentChallengeLevel ();
						// A level above the stored challenge level counts as a first clear, so the
						// stored level is advanced. InitArrayData later reads this updated value.
						if (curLevel > currentMaxLevel) {
								isFirstPassThisLevel = true;
								// The gift popup only fires when the previous maximum was exactly
								// 2.
								if (PlayerData.Instance.GetPayVersionEnable () && PlayerData.Instance.IsLiBaoType () && currentMaxLevel == 2) {
										isLiBaoVersionPopupPlayerGift = true;
								}
								PlayerData.Instance.SetCurrentChallengeLevel (curLevel);
						}
						int historyStarCount = PlayerData.Instance.GetLevelStarState (curLevel);
						int allStarCount = PlayerData.Instance.GetLevelStarCount ();
						// The level record is rewritten when it improves, or when none exists yet.
						// The overall total is adjusted by the difference: with history 1, new 3
						// and a total of 10, the level becomes 3 and the total 12.
						if (starCount > historyStarCount || historyStarCount == 0) {
								PlayerData.Instance.SetLevelStarState (curLevel, starCount);
								PlayerData.Instance.SetLevelStarCount (allStarCount + starCount - historyStarCount);
						}
				}
		}

		/// <summary>
		/// Hides Star0 to Star2, waits 0.5 s, then pops in starCount stars one every 0.5 s. Each
		/// star shrinks from scale 1.8 to 1 with its particle and sound. Fireworks play only when
		/// at least one star was earned and high quality is on.
		/// </summary>
		private IEnumerator ShowStarEffect ()
		{
				for (int i = 0; i < 3; i++) {
						starTran.FindChild ("Star" + i).gameObject.SetActive (false);
				}
				yield return new WaitForSeconds (0.5f);
				for (int i = 0; i < starCount; i++) {
						Transform itemTran = starTran.FindChild ("Star" + i);
						ParticleSystem itemParticle = itemTran.FindChild ("UI_xingxing").GetComponent<ParticleSystem> ();
						itemTran.localScale = new Vector3 (1.8f, 1.8f, 1.8f);
						itemTran.gameObject.SetActive (true);
						itemTran.DOScale (Vector3.one, 0.3f).SetEase (Ease.InOutBack);
						itemParticle.Play ();
						AudioManger.Instance.PlaySound (AudioManger.SoundName.Star, AudioManger.PlaySoundType.OnlySound);
						yield return new WaitForSeconds (0.5f);
				}
				if (starCount > 0 && QualitySetting.IsHighQuality) {
						AudioManger.Instance.PlaySound (AudioManger.SoundName.FireWork, AudioManger.PlaySoundType.OnlySound);
						PaticleLiHua.Play ();
				}
		}

		/// <summary>
		/// The earned amount is the raw count times the bonus multiplier, rounded. For example,
		/// CollectCoin 120 with CoinPercent 1.25 credits 150 coins and labels the bonus "25%加成".
		/// Currency is credited here, before any animation.
		/// </summary>
		private void SetWinCoinData ()
		{
				scoreCount = Mathf.RoundToInt (GameData.Instance.ScoreCount * GameData.Instance.ScorePercent);
				coinCount = Mathf.RoundToInt (GameData.Instance.CollectCoin * GameData.Instance.CoinPercent);
				PlayerData.Instance.AddItemNum (PlayerData.ItemType.Coin, coinCount);
				PlayerData.Instance.AddItemNum (PlayerData.ItemType.Score, scoreCount);
				winScorePercentText.text = Mathf.RoundToInt ((GameData.Instance.ScorePercent - 1f) * 100) + "%加成";
				winCoinPercentText.text = Mathf.RoundToInt ((GameData.Instance.CoinPercent - 1f) * 100) + "%加成";
		
				// From() makes each tween run from 0 up to the current value over one second.
				// OnUpdate copies the value into the text every step.
				DOTween.To (() => scoreCount, x => scoreCount = x, 0, 1).From ().OnUpdate (ChangeWinScoreAnim);
				DOTween.To (() => coinCount, x => coinCount = x, 0, 1).From ().OnUpdate (ChangeWinCoinAnim);
		}

		private void ChangeWinScoreAnim ()
		{
				this.winScoreText.text = scoreCount.ToString ();
		}

		private void ChangeWinCoinAnim ()
		{
				this.winCoinText.text = coinCount.ToString ();
		}

		private void ChangeLoseScoreAnim ()
		{
				this.loseScoreText.text = scoreCount.ToString ();
		}

		private void ChangeLoseCoinAnim ()
		{
				this.loseCoinText.text = coinCount.ToString ();
		}

		/// <summary>
		/// Same credit and count-up as the win path, written into the lose-panel texts.
		/// </summary>
		private void SetLoseCoinData ()
		{
				scoreCount = Mathf.RoundToInt (GameData.Instance.ScoreCount * GameData.Instance.ScorePercent);
				coinCount = Mathf.RoundToInt (GameData.Instance.CollectCoin * GameData.Instance.CoinPercent);
				PlayerData.Instance.AddItemNum (PlayerData.ItemType.Coin, coinCount);
				PlayerData.Instance.AddItemNum (PlayerData.ItemType.Score, scoreCount);
				loseScorePercentText.text = Mathf.RoundToInt ((GameData.Instance.ScorePercent - 1f) * 100) + "%加成";
				loseCoinPercentText.text = Mathf.RoundToInt ((GameData.Instance.CoinPercent - 1f) * 100) + "%加成";
		
				DOTween.To (() => scoreCount, x => scoreCount = x, 0, 1).From ().OnUpdate (ChangeLoseScoreAnim);
				DOTween.To (() => coinCount, x => coinCount = x, 0, 1).From ().OnUpdate (ChangeLoseCoinAnim);
		}
		
		/// <summary>
		/// Builds the list of collected fruit in a fixed order: apple, pear, ginseng, grape,
		/// banana. awardId does not follow that order. Each non-zero kind is shown in the next free
		/// FruitItem slot and credited to the player.
		/// </summary>
		private void SetFruitData ()
		{
				Transform itemTran;
				tk2dSprite itemSprite;
				tk2dTextMesh itemCountText;
		
				System.Collections.Generic.List<FruitItem> playerCollectItem = new System.Collections.Generic.List<FruitItem> ();
				// The struct is reused, but all three fields are set before each Add, so every
				// list entry is a complete copy.
				FruitItem item;
				if (GameData.Instance.appleConut > 0) {
						item.awardId = 1;
						item.itemType = PlayerData.ItemType.Apple;
						item.itemCount = Mathf.RoundToInt (GameData.Instance.appleConut);
						playerCollectItem.Add (item);
				}
				if (GameData.Instance.pearConut > 0) {
						item.awardId = 2;
						item.itemType = PlayerData.ItemType.Pear;
						item.itemCount = Mathf.RoundToInt (GameData.Instance.pearConut);
						playerCollectItem.Add (item);
				}
				if (GameData.Instance.ginsengConut > 0) {
						item.awardId = 5;
						item.itemType = PlayerData.ItemType.Ginseng;
						item.itemCount = Mathf.RoundToInt (GameData.Instance.ginsengConut);
						playerCollectItem.Add (item);
				}
				if (GameData.Instance.grapeConut > 0) {
						item.awardId = 4;
						item.itemType = PlayerData.ItemType.Grape;
						item.itemCount = Mathf.RoundToInt (GameData.Instance.grapeConut);
						playerCollectItem.Add (item);
				}
				if (GameData.Instance.bananaConut > 0) {
						item.awardId = 3;
						item.itemType = PlayerData.ItemType.Banana;
						item.itemCount = Mathf.RoundToInt (GameData.Instance.bananaConut);
						playerCollectItem.Add (item);
				}
				for (int i = 0; i < playerCollectItem.Count; i++) {
						itemTran = fruitTran.FindChild ("FruitItem" + i);
						itemTran.gameObject.SetActive (true);
						itemSprite = itemTran.GetComponent<tk2dSprite> ();
						itemCountText = itemTran.FindChild ("Count").GetComponent<tk2dTextMesh> ();
						item = playerCollectItem [i];
						itemCountText.text = "X" + item.itemCount;
						itemSprite.scale = new Vector3 (0.7f, 0.7f, 0.7f);
						itemSprite.SetSprite (RewardData.Instance.GetIconName (item.awardId));
						PlayerData.Instance.AddItemNum (item.itemType, item.itemCount);
				}
				// There are five slots, one per fruit kind. Slots beyond the collected count are
				// hidden.
				for (int j = playerCollectItem.Count; j < 5; j++) {
						fruitTran.FindChild ("FruitItem" + j).gameObject.SetActive (false);
				}
		}

		/// <summary>
		/// Slots 0 to 2 are always five each of Magnet, ProtectShield and FullPower. Slot 3 depends
		/// on progress and stars: challenge level 1 gives one CrazyRun, fewer than three stars
		/// gives 50 to 100 coins, and three stars draws a weighted row from GameRewardData.
		/// </summary>
		private void InitArrayData (int starCount)
		{
				itemTypeArr [0] = PlayerData.ItemType.Magnet;
				itemCountArr [0] = 5;
				itemTypeArr [1] = PlayerData.ItemType.ProtectShield;
				itemCountArr [1] = 5;
				itemTypeArr [2] = PlayerData.ItemType.FullPower;
				itemCountArr [2] = 5;
		
				if (PlayerData.Instance.GetCurrentChallengeLevel () == 1) {
						itemTypeArr [3] = PlayerData.ItemType.CrazyRun;
						itemCountArr [3] = 1;
				} else {
						if (starCount < 3) {
								itemTypeArr [3] = PlayerData.ItemType.Coin;
								// Random.Range with int arguments excludes the upper bound, so 101
								// yields at most 100.
								itemCountArr [3] = Random.Range (50, 101);
						} else {
								int rowCount = GameRewardData.Instance.GetDataRow ();
								// tempProbabilityArr holds running totals of the row weights. For
								// weights 50, 30, 20 it holds 50, 80, 100, and a roll of 65 picks
								// index 1, which is row 2.
								int[] tempProbabilityArr = new int[rowCount];
								int[] probabilityValueArr = new int[rowCount];
								for (int i = 0; i < rowCount; i++) {
										probabilityValueArr [i] = GameRewardData.Instance.GetProbability (i + 1);
										tempProbabilityArr [i] = 0;
										for (int j = 0; j <= i; j++) {
												tempProbabilityArr [i] += probabilityValueArr [j];
										}
								}
								int randomProbability = Random.Range (0, 100);
								// If the weights sum to less than 100 and the roll exceeds them,
								// no break occurs and row 1 is used.
								int finalIndex = 0;
								for (int i = 0; i < rowCount; i++) {
										if (randomProbability < tempProbabilityArr [i]) {
												finalIndex = i;
												break;
										}
								}
								int rewardId = GameRewardData.Instance.GetRewardId (finalIndex + 1);
								int[] countArr = GameRewardData.Instance.GetRewardCount (finalIndex + 1);
								itemTypeArr [3] = RewardData.Instance.GetItemType (rewardId);
								if (itemTypeArr [3] == PlayerData.ItemType.Coin) {
										// The coin count is drawn between the row's two values,
										// excluding the second. Other items use the first value
										// only.
										itemCountArr [3] = Random.Range (countArr [0], countArr [1]);
								} else {
										itemCountArr [3] = countArr [0];
								}
						}
				}
		}

		/// <summary>
		/// Binds slots GameRewardItem0 to GameRewardItem3, clears their highlight and contents, and
		/// sets the box art from the star count.
		/// </summary>
		private void InitRewardData (int starCount)
		{
				for (int i = 0; i < 4; i++) {
						rewardDataArr [i] = RewardItem.FindChild ("GameRewardItem" + i).GetComponent<GameRewardItemData> ();
						rewardDataArr [i].SetSelectedSprite (false);
						rewardDataArr [i].ShowRewardContent (false);
						rewardDataArr [i].SetBoxSprite (starCount);
				}
		}

		/// <summary>
		/// Shuffles display positions so reward i goes to slot randomArr[i]. The player cannot tell
		/// in advance which box holds the free reward.
		/// </summary>
		private void SetRandomRewardData ()
		{
				int[] randomArr = new int[4] { 0, 1, 2, 3 };
				GetRandomArray<int> (randomArr);
				for (int i = 0; i < 4; i++) {
						rewardData = rewardDataArr [randomArr [i]];
						rewardData.SetItemType (itemTypeArr [i]);
						rewardData.SetRewardIcon (RewardData.Instance.GetIconNameByItemType (itemTypeArr [i]));
						rewardData.SetCountText (itemCountArr [i]);
				}
		}

		/// <summary>
		/// Flashes random single highlights for 10 rounds of four with 0.005 s waits, then clears
		/// them. Index 100 matches no slot. It then assigns the rewards and marks the free slot,
		/// and after 0.5 s reveals all contents. Only reward index 3 is credited here. The Get
		/// collider, disabled by GetBtnOnClick, is re-enabled at this point.
		/// </summary>
		private IEnumerator ShowRewardEffect ()
		{
				int index = 0;
				int[] randomArr = new int[4] { 0, 1, 2, 3 };
				while (index < 10) {
						GetRandomArray<int> (randomArr);
						for (int i = 0; i < 4; i++) {
								SetSelectedEffect (randomArr [i]);
								yield return new WaitForSeconds (0.005f);
						}
						index++;
				}
				SetSelectedEffect (100);
				SetRandomRewardData ();
				rewardData.SetSelectedSprite (true);
				AudioManger.Instance.PlaySound (AudioManger.SoundName.CashMachine, AudioManger.PlaySoundType.OnlySound);
				yield return new WaitForSeconds (0.5f);
				for (int i = 0; i < 4; i++) {
						rewardDataArr [i].ShowRewardContent (true);
				}
				rewardData.ShowRewardParticle ();
				rewardData.ShowSelectedParticle ();
				getRewardFlag = true;
				GetBtnTran.GetComponent<BoxCollider> ().enabled = true;
				PlayerData.Instance.AddItemNum (itemTypeArr [3], itemCountArr [3]);
				PayVersionSetting ();
				// Without an offer the close button stays hidden here, and ShowBottomPart shows it
				// after the next click.
				if (buyRewardFlag)
						CloseBtnTran.gameObject.SetActive (true);
		
				// This fires once, when the WuJin state is still locked and the challenge level is
				// 7. It stores the unlock before showing UnLockWuJinBox.
				if (!PlayerData.Instance.GetIsUnlockWuJinState () && PlayerData.Instance.GetCurrentChallengeLevel () == 7) {
						CollectInfoEvent.SendEvent (CollectInfoEvent.EventType.UnLock_WuJin, new string[2]{ 
								"选择关卡",
								"Level_" + PlayerData.Instance.GetSelectedLevel()
						});
						PlayerData.Instance.SetIsUnlockWuJinState (true);
						UnLockWuJinBox.Instance.Show ();
				}
		}

		/// <summary>
		/// Picks the Get label and tip from PayJsonData in the pay-enabled build or PayTipsData
		/// otherwise. Without an offer it uses the confirm label.
		/// </summary>
		private void PayVersionSetting ()
		{
				if (PlayerData.Instance.GetPayVersionEnable ()) {
						if (buyRewardFlag) {
								PayJsonDataHelperMethod.SetHintText (PayJsonType.RewardGift, TipText);
								float costValue = float.Parse (PayTipsData.Instance.GetCost (PayItemType.RewardGift));
								GetButtonText.text = SingletonBase<PayJsonData>.Instance.GetButtonText (PayJsonType.RewardGift, costValue);
						} else {
								GetButtonText.text = sureStr;
						}
				} else {
						if (buyRewardFlag) {
								GetButtonText.text = PayTipsData.Instance.GetBuyText ((int)PayItemType.RewardGift);
								TipText.text = PayTipsData.Instance.GetTipText ((int)PayItemType.RewardGift);
						} else {
								GetButtonText.text = sureStr;
						}
				}
				// With an offer on the DianXin platform, Buy and Cancel sit side by side and Buy
				// gets a 200x80 collider. Otherwise Buy is centred with a 400x300 collider shifted
				// up 100.
				if (PlatformSetting.Instance.PlatformType == PlatformItemType.DianXin && buyRewardFlag) {
						BuyBtn.SetActive (true);
						CancelBtn.SetActive (true);
						CloseBtn.SetActive (false);
						BuyBtn.transform.localPosition = new Vector3 (100f, -325f, 0f);
						CancelBtn.transform.localPosition = new Vector3 (-100f, -325f, 0f);
						BuyBtn.GetComponent<BoxCollider> ().size = new Vector3 (200f, 80f, 0f);
						BuyBtn.GetComponent<BoxCollider> ().center = Vector3.zero;
				} else {
						BuyBtn.SetActive (true);
						CancelBtn.SetActive (false);
						BuyBtn.transform.localPosition = new Vector3 (0f, -325f, 0f);
						BuyBtn.GetComponent<BoxCollider> ().size = new Vector3 (400f, 300f, 0f);
						BuyBtn.GetComponent<BoxCollider> ().center = new Vector3 (0f, 100f, 0f);
						
				}
		}

		/// <summary>
		/// Highlights only the slot at index. Any value outside 0 to 3 clears every highlight.
		/// </summary>
		private void SetSelectedEffect (int index)
		{
				for (int i = 0; i < 4; i++) {
						if (i == index) {
								rewardDataArr [i].SetSelectedSprite (true);
						} else {
								rewardDataArr [i].SetSelectedSprite (false);
						}
				}
		}

		/// <summary>
		/// Shuffles in place by swapping arr.Length random pairs. A pair can name the same index,
		/// which leaves that step without effect.
		/// </summary>
		public void GetRandomArray<T> (T[] arr)
		{
				int length = arr.Length;
				for (int i = 0; i < length; i++) {
						int randomIndex1 = Random.Range (0, arr.Length);
						int randomIndex2 = Random.Range (0, arr.Length);
						T tempValue = arr [randomIndex1];
						arr [randomIndex1] = arr [randomIndex2];
						arr [randomIndex2] = tempValue;
				}
		}

		/// <summary>
		/// In the pay-enabled build the offer needs the level to be in the RewardGift show list and
		/// not already bought. Otherwise LevelData supplies the flag, cleared if the gift was
		/// already taken. The close button is hidden so the draw comes first.
		/// </summary>
		private void SetRewardData ()
		{
				TipText.text = tipStr;
				TipText.gameObject.SetActive (true);
				getRewardFlag = false;
				if (PlayerData.Instance.GetPayVersionEnable ()) {
						PayJsonDataHelperMethod.SetCloseBtnSprite (PayJsonType.RewardGift, CloseSprite);
						int selectedLevle = PlayerData.Instance.GetSelectedLevel ();
						buyRewardFlag = SingletonBase<PayJsonData>.Instance.CheckIsInShowLevel (PayJsonType.RewardGift, selectedLevle) && !PlayerData.Instance.CheckInRewardGiftGetedLevel (selectedLevle);
				} else {
						int selectedLevel = PlayerData.Instance.GetSelectedLevel ();
						buyRewardFlag = LevelData.Instance.GetBuyRewardFlag (selectedLevel);
						if (PlayerData.Instance.CheckInRewardGiftGetedLevel (selectedLevel)) {
								buyRewardFlag = false;
						}
				}
				GetButtonText.text = getStr;
				InitRewardData (starCount);
				InitArrayData (starCount);
				SetDescData (starCount);
				CloseBtnTran.gameObject.SetActive (false);
		}

		/// <summary>
		/// Star counts 0 and 1 share the same box text and colours. Any value outside 0 to 3 leaves
		/// both texts unchanged.
		/// </summary>
		private void SetDescData (int starCount)
		{
				switch (starCount) {
				case 0:
						StarCountText.text = starStr.Replace ("N", "零");
						BoxTypeText.text = "铜质";
						BoxTypeText.FontColorTop = new Color (1f, 0.427450985f, 0f, 1f);
						BoxTypeText.FontColorBottom = new Color (1f, 0.619607866f, 0.4784314f, 1f);
						break;
				case 1:
						StarCountText.text = starStr.Replace ("N", "一");
						BoxTypeText.text = "铜质";
						BoxTypeText.FontColorTop = new Color (1f, 0.427450985f, 0f, 1f);
						BoxTypeText.FontColorBottom = new Color (1f, 0.619607866f, 0.4784314f, 1f);
						break;
				case 2:
						StarCountText.text = starStr.Replace ("N", "二");
						BoxTypeText.text = "银质";
						BoxTypeText.FontColorTop = new Color (0.6627451f, 0.8745098f, 1f, 1f);
						BoxTypeText.FontColorBottom = new Color (1f, 1f, 1f, 1f);
						break;
				case 3:
						StarCountText.text = starStr.Replace ("N", "三");
						BoxTypeText.text = "金质";
						BoxTypeText.FontColorTop = new Color (0.9843137f, 1f, 0f, 1f);
						BoxTypeText.FontColorBottom = new Color (1f, 0.709803939f, 0.09019608f, 1f);
						break;
				}
		}
		
		/// <summary>
		/// Only a result equal to "Success" grants anything. Success credits reward indices 0 to 2,
		/// since index 3 was already credited in ShowRewardEffect. A failure just logs.
		/// </summary>
		private void PayCallBack (string result)
		{
				if (result.CompareTo ("Success") == 0) {
						ShowBottomPart ();
						GameRewardBox.Instance.InitData (rewardDataArr);
						GameRewardBox.Instance.Show ();
						for (int i = 0; i < 3; i++) {
								PlayerData.Instance.AddItemNum (itemTypeArr [i], itemCountArr [i]);
						}
						CollectInfoEvent.SendEvent (CollectInfoEvent.EventType.Purchase_RewardGift, new string[2]{ 
								"选择关卡",
								"Level_" + PlayerData.Instance.GetSelectedLevel()
						});
				} else {
						Debug.Log ("Fail");
				}
		}

		/// <summary>
		/// The first click starts the draw and disables the collider, so it cannot be restarted
		/// while it runs. With an offer, the level is marked as gift-taken as soon as Pay is
		/// called, without waiting for PayCallBack.
		/// </summary>
		private void GetBtnOnClick ()
		{
				AudioManger.Instance.PlaySound (AudioManger.SoundName.ButtonClick, AudioManger.PlaySoundType.OnlySound);
				if (!getRewardFlag) {
						StartCoroutine ("ShowRewardEffect");
						GetBtnTran.GetComponent<BoxCollider> ().enabled = false;
				} else {
						if (buyRewardFlag) {
								PayBuildPayManage.Instance.Pay (14, PayCallBack);
								int selectedLevel = PlayerData.Instance.GetSelectedLevel ();
								PlayerData.Instance.SetRewardGiftGetedLevel (selectedLevel);
								CollectInfoEvent.SendEvent (CollectInfoEvent.EventType.RewardGift_Buy, new string[2]{ 
										"选择关卡",
										"Level_" + PlayerData.Instance.GetSelectedLevel()
								});
						} else {
								ShowBottomPart ();
						}
				}
		}

		/// <summary>
		/// Makes sure Close is visible, hides Get and Cancel, and slides the bottom part up from
		/// (0, -1000, 0) in 0.3 s.
		/// </summary>
		private void ShowBottomPart ()
		{
				if (!CloseBtnTran.gameObject.activeSelf) {
						CloseBtnTran.gameObject.SetActive (true);
				}
				GetBtnTran.gameObject.SetActive (false);
				CancelBtn.SetActive (false);
				BottomPartTran.gameObject.SetActive (true);
				BottomPartTran.localPosition = -hidePos;
				playTime = 0.3f;
				BottomPartTran.DOLocalMove (Vector3.zero, playTime, false).SetEase (Ease.InBack);
				GameBackClickManage.Instance.AndroidBackKeyEnable = true;
		}
	
		/// <summary>
		/// The first close skips the reward step and reveals the bottom part. Once the bottom part
		/// is active, close returns to the main interface.
		/// </summary>
		private void CloseOnClick ()
		{
				AudioManger.Instance.PlaySound (AudioManger.SoundName.CloseBtClick, AudioManger.PlaySoundType.OnlySound);
				if (isLiBaoVersionPopupPlayerGift) {
						LoadingPage.Instance.showUIBoxType = UIBoxType.ModelBox;
						LoadingPage.Instance.LoadScene ("UIScene");
				} else {
						if (BottomPartTran.gameObject.activeSelf) {
								LoadingPage.Instance.showUIBoxType = UIBoxType.MainInterface;
								LoadingPage.Instance.LoadScene ("UIScene");
						} else {
								ShowBottomPart ();
								CollectInfoEvent.SendEvent (CollectInfoEvent.EventType.RewardGift_Close, new string[2]{ 
										"选择关卡",
										"Level_" + PlayerData.Instance.GetSelectedLevel()
								});
						}
				}
		}

		/// <summary>
		/// A replay costs the level's Strength. When the player has too little, ChangWan pay builds
		/// open DuplicateBox and others show the strength gift box, whose callback deducts and
		/// starts the game.
		/// </summary>
		private void RestartBtnOnClick ()
		{
				AudioManger.Instance.PlaySound (AudioManger.SoundName.ButtonClick, AudioManger.PlaySoundType.OnlySound);
				if (isLiBaoVersionPopupPlayerGift) {
						LoadingPage.Instance.showUIBoxType = UIBoxType.ModelBox;
						LoadingPage.Instance.LoadScene ("UIScene");
				} else {
						int ownNum = PlayerData.Instance.GetItemNum (PlayerData.ItemType.Strength);
						int needNum = LevelData.Instance.GetUseStrength (curLevel);
						if (ownNum < needNum) {
								if (PlayerData.Instance.GetPayVersionEnable () && PlayerData.Instance.IsChangWanType ()) {
										LoadingPage.Instance.showUIBoxType = UIBoxType.DuplicateBox;
										LoadingPage.Instance.LoadScene ("UIScene");
								} else {
										GameGiftBox.Instance.Show (GiftType.StrengthGift, GameGiftBoxCallBack, false);
								}
						} else {
								PlayerData.Instance.ReduceItemNum (PlayerData.ItemType.Strength, needNum);
								LoadingPage.Instance.LoadScene ("PlayGameScene");
						}
				}
		}

		/// <summary>
		/// Deducts the level's Strength without checking the balance again, then loads the game
		/// scene.
		/// </summary>
		private void GameGiftBoxCallBack ()
		{
				int needNum = LevelData.Instance.GetUseStrength (curLevel);
				PlayerData.Instance.ReduceItemNum (PlayerData.ItemType.Strength, needNum);
				LoadingPage.Instance.LoadScene ("PlayGameScene");
		}

		/// <summary>
		/// When SigninBox reports IsSignIn and the new-player state is off, the UI scene opens on
		/// DuplicateBox; otherwise it opens on the main interface.
		/// </summary>
		private void NextLevelBtnOnClick ()
		{
				AudioManger.Instance.PlaySound (AudioManger.SoundName.ButtonClick, AudioManger.PlaySoundType.OnlySound);
				if (isLiBaoVersionPopupPlayerGift) {
						LoadingPage.Instance.showUIBoxType = UIBoxType.ModelBox;
						LoadingPage.Instance.LoadScene ("UIScene");
				} else {
						if (isFirstPassThisLevel) {
								PayVersionController.isPopupNextLevelInfoBox = true;
						} else {
								PayVersionController.isPopupNextLevelInfoBox = false;
						}
						if (SigninBox.Instance.IsSignIn && !PlayerData.Instance.GetNewPlayerState ()) {
								LoadingPage.Instance.showUIBoxType = UIBoxType.DuplicateBox;
						} else {
								LoadingPage.Instance.showUIBoxType = UIBoxType.MainInterface;
						}
						LoadingPage.Instance.LoadScene ("UIScene");
				}
		}

		private void HomeBtnOnClick ()
		{
				AudioManger.Instance.PlaySound (AudioManger.SoundName.ButtonClick, AudioManger.PlaySoundType.OnlySound);
				if (isLiBaoVersionPopupPlayerGift) {
						LoadingPage.Instance.showUIBoxType = UIBoxType.ModelBox;
						LoadingPage.Instance.LoadScene ("UIScene");
				} else {
						LoadingPage.Instance.showUIBoxType = UIBoxType.MainInterface;
						LoadingPage.Instance.LoadScene ("UIScene");
				}
		}
}
