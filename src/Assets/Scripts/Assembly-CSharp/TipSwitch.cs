using UnityEngine;

public class TipSwitch : MonoBehaviour
{
	private void Awake()
	{
		foreach (GameObject gameObject in this.TipGroups)
		{
			if (gameObject.name == Application.loadedLevelName)
			{
				gameObject.SetActive(true);
			}
			else
			{
				gameObject.SetActive(false);
			}
		}
	}

	public GameObject[] TipGroups;
}
