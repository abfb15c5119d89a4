// The start: Unity cannot run here, so this does the host's part. It builds the battle scene, lets
// the combo line fill, starts the wave given on the command line as the start button would, and
// stands in for the players' shots at the enemy nearest them, twice a second.
using System;
using UnityEngine;

int wave = args.Length > 0 ? int.Parse(args[0]) : 1;
BattleScene scene = BattleScene.Build();
GameManager game = scene.Game;
scene.Run(2f);

game.wave = wave;
game.isPlay = true;
scene.Enemies.GameStart();
Console.WriteLine($"wave {wave} started");

Vector3 players = (scene.Players[0].transform.position + scene.Players[1].transform.position) / 2;
string shown = "";
int soldiers = 0;
for (int frame = 0; game.isPlay && frame < 120 * 60; frame++)
{
    if (frame % 30 == 0 && scene.Enemies.GetEnemyFromPlayer(players) is Transform target && target != null)
    {
        Player shooter = scene.Players[frame / 30 % 2];
        game.Battle_Action.AttackType(target.GetComponent<EnemyColor>(), target.position, shooter.myColor, "Circle");
    }
    EngineHost.Step(BattleScene.FrameTime);

    string now = game._uiRoot.bossBanner.activeSelf ? "boss banner" : game._uiRoot.bossBar.gameObject.activeSelf
        ? $"boss hp {game._uiRoot.bossHp_label.text}, enemies {scene.Enemies._enemys.Count}" : $"enemies {game._uiRoot.enemyCount_label.text}";
    if (now != shown)
        Console.WriteLine(shown = now);
    for (; soldiers < scene.Line.mySoldier.Count; soldiers++)
        Console.WriteLine($"soldier {string.Join("+", scene.Line.mySoldier[soldiers].myColors)} at {scene.Line.transform.position}");
}
Console.WriteLine(game.wave > wave ? $"wave {wave} cleared" : $"wave {wave} not cleared");
