using UnityEngine;

[AddComponentMenu("2D Toolkit/UI/Core/tk2dUISpriteAnimator")]
/// <summary>
/// Subclass of tk2dSpriteAnimator to get accurate deltaTime in UI
/// </summary>
public class tk2dUISpriteAnimator : tk2dSpriteAnimator 
{
	/// <summary>
	/// Replaces the base LateUpdate without calling it, so sprites animate on unscaled UI time even
	/// when timeScale is 0.
	/// </summary>
	public override void LateUpdate()
	{
		// this should be done in update and while tk2dSpriteAnimator does all animation in LateUpdate
		// we actually override tk2dSpriteAnimator LateUpdate method
		// we manually update all here with accurate deltaTime for UI
		UpdateAnimation(tk2dUITime.deltaTime);
	}
}
