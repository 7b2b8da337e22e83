/// <summary>
/// Vehicles, numbered from 1 like UserPrefs.currentVehicle.
/// </summary>
public enum Vehicles
{
	iceAge_endgame = 1,
	mammoth = 2,
	mamoth_final = 3
}
