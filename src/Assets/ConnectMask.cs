/*
 * Counts time while shown and, after 5 seconds, reveals a cannot-connect notice and sets
 * ArenaManager.CanNotConnect.
 */
using UnityEngine;

public class ConnectMask : MonoBehaviour
{
    public GameObject canNotConnect;
    public float time;

    void OnEnable()
    {
        canNotConnect.SetActive(false);
        time = 0f;
    }

    void Update()
    {
        time += Time.deltaTime;
        // The activeSelf check makes the flag get set once per showing. OnEnable resets both the
        // timer and the notice.
        if (time >= 5f && !canNotConnect.activeSelf)
        {
            canNotConnect.SetActive(true);
            ArenaManager.CanNotConnect = true;
        }
    }

    public void CloseButton()
    {
        gameObject.SetActive(false);
    }
}
