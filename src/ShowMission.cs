/*
 * Mission banner: callers set its text and icon, then Show drops it from off-screen with a bounce,
 * holds it, lifts it back and deactivates it.
 */
using UnityEngine;
using DG.Tweening;

public class ShowMission : MonoBehaviour
{

		public static ShowMission Instance;
		public EasyFontTextMesh ContentText;
		public  tk2dSprite MissionIcon;
		/// <summary>
		/// Private and never assigned here, so the banner always drops to y = 0.
		/// </summary>
		private float TargetPosY;
		private float HidePosY = 1000;
	
		public void Init(){
			// Instance is assigned only here, so Init must run before other code uses
			// ShowMission.Instance.
			Instance = this;
		}
	
		public void SetMissionText(string text){
				ContentText.text = text;
		}
	
		public void SetMissionIcon(string iconName){
				MissionIcon.SetSprite (iconName);
		}
	
		public void Show(){
				transform.localPosition = new Vector3 (0, HidePosY, 0);
				gameObject.SetActive (true);
				StartCoroutine ("ShowMissionEffect");
		}
	
		/// <summary>
		/// The drop takes 1.5 s, and the 3.5 s wait leaves about 2 s on screen. The 1.5 s rise
		/// follows, then its tweens are killed and the banner is deactivated.
		/// </summary>
		private System.Collections.IEnumerator ShowMissionEffect ()
		{
				transform.DOLocalMove (new Vector3 (transform.localPosition.x, TargetPosY, transform.localPosition.z), 1.5f, false).SetEase (Ease.OutBounce);
				yield return new WaitForSeconds(3.5f);
				transform.DOLocalMove (new Vector3 (transform.localPosition.x, HidePosY, transform.localPosition.z), 1.5f, false).SetEase (Ease.OutBounce);
				yield return new WaitForSeconds(1.5f);
				DOTween.Kill(transform, false);
				this.gameObject.SetActive(false);
		}
}
