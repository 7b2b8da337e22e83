/// <summary>
/// Camera presets, in the order SmoothFollow.SetCameraAngle tests them.
/// </summary>
public enum CameraSetting
{
	CAM_INITIAL,
	CAM_MAIN,
	CAM_BOTTOM_LEFT,
	CAM_TOP_LEFT,
	CAM_TOP,
	CAM_TOP_RIGHT,
	CAM_BOTTOM_RIGHT,
	CAM_TOP_FRONT,
	CAM_BOTTOM
}
