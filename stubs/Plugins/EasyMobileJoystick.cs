// Stand-in for the Easy Mobile Joystick plug-in: position (x and y in -1..1) from the touch held,
// relative to where it began, over radius pixels, clamped to length 1; zero when the touch ends,
// when paused or when not enabled. Without touches it keeps what the host set (the start's "stick X Y").
using UnityEngine;

public class EasyMobileJoystick : MonoBehaviour {

	public Vector2 position;
	public bool pause;
	public bool enableJoyStick = true;
	public float radius = 100f;

	Vector2 start;
	bool touching;

	void Update ()
	{
		if (pause || !enableJoyStick || (touching && Input.touchCount == 0)) {
			position = new Vector2 (0f, 0f);
			touching = false;
			return;
		}
		if (Input.touchCount == 0)
			return;
		Touch touch = Input.GetTouch (0);
		if (touch.phase == TouchPhase.Began || !touching)
			start = touch.position;
		touching = touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled;
		float x = (touch.position.x - start.x) / radius;
		float y = (touch.position.y - start.y) / radius;
		float length = (float)System.Math.Sqrt (x * x + y * y);
		if (length > 1f) {
			x /= length;
			y /= length;
		}
		position = touching ? new Vector2 (x, y) : new Vector2 (0f, 0f);
	}
}
