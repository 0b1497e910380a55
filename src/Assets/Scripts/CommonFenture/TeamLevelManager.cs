/*
 * Rebuilds each player's PlayerProptery from its base stats, sums their levels and turns the sum
 * into the team level, which is saved and shown in TeamLevelText.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TeamLevelManager : MonoBehaviour
{
    public static int teamLevel, teamFight;
    static int level;

    public static void Init()
    {
    }

    public static void SetTeamLevel(List<GameObject> players)
    {
        level = 0;
        teamFight = 0;
        for (int i = 0; i < players.Count; i++)
        {
            if (players[i] != null)
            {
                Players player = players[i].GetComponent<Players>();
                player.player = new PlayerProptery(player.character, player.baseStr, player.baseAgi, player.baseMag, player.baseSta, false);
                level = level + player.player.lv;
            }
        }
        // The sum is divided by a fixed 3, no matter how many entries are non-null: levels 4, 5
        // and 7 give 16/3 = 5. The unclamped value is saved before it is raised to at least 1, so
        // a total below 3 saves 0 but displays 1.
        teamLevel = level / 3;
        PlayerPrefs.SetInt("TeamLevel", teamLevel);
        if (teamLevel <= 1)
        {
            teamLevel = 1;
        }
        GameObject textObject = GameObject.Find("TeamLevelText");
        if (textObject)
        {
            textObject.GetComponent<Text>().text = teamLevel.ToString();
        }
        Debug.Log("TeamLevel: " + teamLevel);
    }
}
