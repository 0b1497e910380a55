using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BattleTests
{
    static GameObject Slime(int hp = 300) { return Scenes.Enemy<Slime1>("Slime", hp, new Vector2(5, 8)).gameObject; }

    [Fact]
    public void AHeroDraggedOntoAnEnemyHitsItAndTheEnemyTurnHitsBack()
    {
        var scene = Scenes.Level(new List<GameObject> { Slime() });
        scene.SetActive(true);
        Host.Run(1);

        var hero = GameObject.FindGameObjectWithTag("Player").GetComponent<Players>();
        var enemy = GameObject.FindGameObjectWithTag("Enemy").GetComponent<Enemys>();
        var manager = GameObject.Find("PlayerManager").GetComponent<PlayerManager>();
        Assert.Contains(hero.gameObject, manager.playerActivates);
        float heroHp = hero.player.hp;

        Scenes.Drag(hero.gameObject, enemy.transform.position);
        Host.Run(1);
        Assert.True(enemy.hp < 300);
        Host.Run(4);
        Assert.True(hero.player.hp < heroHp);
        Assert.Contains(hero.gameObject, manager.playerActivates);
    }

    [Fact]
    public void TheFloorsLastEnemyDropsItsRewardsAndTheNextFloorSpawns()
    {
        var scene = Scenes.Level(new List<GameObject> { Slime(1) }, new List<GameObject> { Slime(), Slime() });
        scene.SetActive(true);
        Host.Run(1);
        var hero = GameObject.FindGameObjectWithTag("Player");
        var enemy = GameObject.FindGameObjectWithTag("Enemy");

        Scenes.Drag(hero, enemy.transform.position);
        Host.Run(2);
        Assert.Equal("Dead", enemy.tag);
        Assert.True(Manager.exp > 0);
        Assert.NotNull(GameObject.Find("Coin(Clone)") ?? GameObject.Find("SkillStone(Clone)") ?? GameObject.Find("Key(Clone)"));

        Host.Run(4);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Enemy").Length);
        Assert.False(enemy);
    }
}
