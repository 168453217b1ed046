using UnityEngine;

/// <summary>
/// Get accurate deltaTime when using Time.timeScale for UI
/// This will be updated in Update everyframe
/// </summary>
public static class tk2dUITime 
{
	private static double lastRealTime; // last real time
	/// <summary>
	/// Starts at one 60 fps frame so reads made before the first Update get a plausible step.
	/// </summary>
	private static float _deltaTime = 1.0f / 60.0f;	

	/// <summary>
	/// Real seconds per frame: timeScale 0.5 with Time.deltaTime 0.008 gives 0.016. When paused it
	/// is capped at 4/60, about 0.067.
	/// </summary>
	public static float deltaTime { 
		get {
			return _deltaTime;
		}
	}

	// Init should be called whenever unity's Time.timeScale is changed
	public static void Init() 
	{
		// re-init incase timeScale changed
		lastRealTime = Time.realtimeSinceStartup;
		// max dt should be around 1 / 60, since we want real deltatime in UI
		// simply set it to Time.maximumDeltaTime in case it changed somehow
		_deltaTime = Time.maximumDeltaTime;
	}

	// This should be called at the very start of LateUpdate 
	public static void Update() 
	{
		float realTime = Time.realtimeSinceStartup;
		// realtimeSinceStartup is unaffected by timeScale
		// being lerped if only being updated at the end
		
		if (Time.timeScale < 0.001f)
		{
			// this is mainly to protect against timeScale = 0.0f
			// since we are manually stepping through the realtime
			// and it would has been skipped entirely
			// this do sacrificed accuracy at low framerate for low timescales
			// but probably won't make much difference
			_deltaTime = Mathf.Min( (1.0f / 60.0f)  * 4.0f  , (float)(realTime - lastRealTime));
		}
		else 
		{
			// scaledDeltaTime * invTimeScale = realDeltaTime
			// 1 / timeScale = invTimeScale since timeScale > 0.001f
			float invTimeScale = 1.0f / Time.timeScale;
			
			// scale deltaTime to a true deltaTime not affected by timeScale
			_deltaTime = Time.deltaTime * invTimeScale ;
		}
		
		// Stored in both branches, so the first paused frame measures one real frame rather than
		// the whole scaled span.
		lastRealTime = realTime;
	}
}
