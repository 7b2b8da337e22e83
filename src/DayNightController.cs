using UnityEngine;

/// <summary>
/// Day and night (on the object tagged "DayNightManager"): the phase, and the night effect shown
/// only at night.
/// </summary>
public class DayNightController : MonoBehaviour
{
	public enum DayPhase
	{
		Dawn,
		Day,
		Dusk,
		Night
	}

	public DayPhase currentPhase = DayPhase.Day;
	// Objects of the night look (darkness, night light); may be left empty.
	public GameObject nightEffect;

	void Start ()
	{
		if (nightEffect != null) {
			nightEffect.SetActive (currentPhase == DayPhase.Night);
		}
	}

	public void SetDay ()
	{
		currentPhase = DayPhase.Day;
		DisableNightEffect ();
	}

	public void SetNight ()
	{
		currentPhase = DayPhase.Night;
		if (nightEffect != null) {
			nightEffect.SetActive (true);
		}
	}

	public void DisableNightEffect ()
	{
		if (nightEffect != null) {
			nightEffect.SetActive (false);
		}
	}
}
