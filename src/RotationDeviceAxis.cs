/// <summary>
/// Enumerates the X, Y and Z axes of device rotation.
/// </summary>
public enum RotationDeviceAxis
{
	X,
	Y,
	Z
}
