// Stand-ins for the outside services that src/ reports to: Umeng analytics (uMeng) and Game Center (MyGameCenter),
// and for iTween's camera shake. The services only log what they are told and keep the last report.
using UnityEngine;

public static class uMeng
{
    public static void BuyKeys(int price, int keys) { Debug.Log("uMeng: keys bought, " + keys + " for " + price); }
    public static void BuyNewbiePackage() { Debug.Log("uMeng: newbie package bought"); }
    public static void BuyMoreCoins() { Debug.Log("uMeng: more coins bought"); }
}

public static class MyGameCenter
{
    public static long FightingCapacity { get; private set; }

    public static void ShowLeaderboard() { Debug.Log("Game Center: leaderboard shown"); }
    public static void ReportFightingCapacity(long value) { FightingCapacity = value; Debug.Log("Game Center: fighting capacity " + value); }
    public static void ReportHighestLevel(int level) { Debug.Log("Game Center: highest level " + level); }
}

/// <summary>iTween's ShakePosition: the object shakes within the amount for the given seconds, then is put back.</summary>
public class iTween : MonoBehaviour
{
    Vector3 amount, start;
    float left;

    public static void ShakePosition(GameObject target, Vector3 amount, float time)
    {
        var shake = target.AddComponent<iTween>();
        shake.amount = amount;
        shake.left = time;
        shake.start = target.transform.localPosition;
    }

    void Update()
    {
        left -= Time.deltaTime;
        if (left <= 0)
        {
            transform.localPosition = start;
            Destroy(this);
            return;
        }
        transform.localPosition = start + new Vector3(Random.Range(-amount.x, amount.x), Random.Range(-amount.y, amount.y), 0);
    }
}
