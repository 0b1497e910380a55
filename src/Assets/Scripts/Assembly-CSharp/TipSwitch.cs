using UnityEngine;

/// <summary>
/// Activates only the tip groups whose name matches the loaded scene's name and deactivates all
/// others.
/// </summary>
public class TipSwitch : MonoBehaviour
{
	private void Awake()
	{
		foreach (GameObject group in this.TipGroups)
		{
			if (group.name == Application.loadedLevelName)
			{
				group.SetActive(true);
			}
			else
			{
				group.SetActive(false);
			}
		}
	}

	public GameObject[] TipGroups;
}
