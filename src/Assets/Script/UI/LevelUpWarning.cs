/*
 * Removes this level-up marker from a player once that player has no skill points to spend. Start
 * caches the parent Players. On a data refresh, or when the player selector opens, a count of zero
 * or below clamps spPoints to 0 on every object that Manager.players returns for the parent's
 * name, then destroys the marker.
 */
using UnityEngine;

public class LevelUpWarning : MonoBehaviour
{
    Players myPlayer;
    void Start()
    {
        myPlayer = GetComponentInParent<Players>();
    }

    void OnEnable()
    {
        MenuManager._refreshData += Handle_refreshData;
        MenuManager._playerSelector += Handle_playerSelector;
    }

    void Handle_playerSelector(bool isOpen)
    {
        if (isOpen && GetComponentInParent<Players>().player.spPoints <= 0)
        {
            var players = Manager.players(myPlayer.gameObject.name);
            foreach (var item in players.ToArray())
            {
                var p = item.GetComponent<Players>();
                // Negative counts end at exactly zero on each matching player, not only on this
                // one.
                p.player.spPoints = 0;
            }
            Destroy(gameObject);
        }
    }

    void Handle_refreshData(Players player)
    {
        // The passed player is not consulted; only the cached parent's points decide.
        if (myPlayer.player.spPoints <= 0)
        {
            var players = Manager.players(myPlayer.gameObject.name);
            foreach (var item in players.ToArray())
            {
                var p = item.GetComponent<Players>();
                p.player.spPoints = 0;
            }
            Destroy(gameObject);
        }
    }

    void OnDisable()
    {
        MenuManager._refreshData -= Handle_refreshData;
        MenuManager._playerSelector -= Handle_playerSelector;
    }

}
