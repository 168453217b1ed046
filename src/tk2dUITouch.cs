/*
 * Holds one pointer sample: phase, finger id, position, movement since the last sample and time
 * step. It is built either from a Unity Touch or from separate values, and its setters are
 * private, so it cannot change after construction.
 */
using UnityEngine;

public struct tk2dUITouch {
	/// <summary>
	/// Finger id reserved to mark a mouse pointer rather than a touch.
	/// </summary>
	public const int MOUSE_POINTER_FINGER_ID = 9999;

	/// <summary>
	/// Chaining to : this() lets a struct constructor assign auto-properties.
	/// </summary>
	public tk2dUITouch(TouchPhase _phase, int _fingerId, Vector2 _position, Vector2 _deltaPosition, float _deltaTime) : this() {
		phase = _phase;
		fingerId = _fingerId;
		position = _position;
		deltaPosition = _deltaPosition;
		deltaTime = _deltaTime;
	}
   
    public tk2dUITouch(Touch touch) : this()
    {
        phase = touch.phase;
        fingerId = touch.fingerId;
        position = touch.position;
        deltaPosition = touch.deltaPosition;
        deltaTime = touch.deltaTime;
    }

	public TouchPhase phase { get; private set; }
	public int fingerId { get; private set; }
	public Vector2 position { get; private set; }
	public Vector2 deltaPosition { get; private set; }	
	public float deltaTime { get; private set; }

	public override string ToString() {
		return  phase.ToString() + "," +
				fingerId + "," + 
				position + "," + 
				deltaPosition + "," + 
				deltaTime;
	}
}
