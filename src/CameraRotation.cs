/// <summary>
/// Camera yaw (x) and height (y) asked for by the player; SmoothFollow eases toward them.
/// </summary>
public static class CameraRotation
{
	public static float x = 0f;
	public static float y = 8.3f;
	// Yaw offset added to each camera preset.
	public static float rotationFactor = 0f;
}
