// The host's part of one round: the scene, the frames, the Play button and the contacts that the
// physics engine would deliver to the ball. What is printed is what the scripts computed.
using System;
using System.Linq;
using UnityEngine;

// A fixed seed, so that every run plays the same round.
UnityEngine.Random.InitState(7);
GameScene scene = new GameScene();
scene.RunSeconds(0.5f);
scene.Play();
scene.RunSeconds(1f);
Report("Play pressed", scene.Children(scene.circleSpawn.circleParent).Length + " circles in play");

scene.Trigger(scene.Children(scene.circleSpawn.collecatbleParent)[0]);
scene.RunSeconds(0.5f);
Report("Collectable taken", scene.Children(scene.circleSpawn.collecatbleParent).Length + " collectable in play, a new one");

GameObject first = scene.Children(scene.circleSpawn.circleParent)[0];
scene.Collide(first.transform.GetChild(0).gameObject);
scene.RunSeconds(1f);
Report("White part hit", "its circle disappeared, " + scene.Children(scene.circleSpawn.circleParent).Length + " circles in play");

GameObject line = scene.Line(new Vector3(-1, 1, 0), new Vector3(1, 1, 0));
scene.Collide(line);
scene.RunSeconds(0.1f);
Report("Line hit", "the line vanished into a copy; it is gone: " + !Engine.objects.Contains(line));

GameObject blue = scene.Children(scene.circleSpawn.circleParent).First(c => c.tag == "blueCircle");
scene.Collide(blue);
scene.RunSeconds(0.1f);
Report("Blue circle hit", "turned red " + blue.GetComponent<SpriteRenderer>().color.Equals(Color.red) + ", now a \"" + blue.tag + "\"");

scene.Collide(blue);
scene.RunSeconds(0.1f);
Report("Circle hit", "game over: ball active " + scene.ball.gameObject.activeSelf + ", game-over panel shown " + scene.uiController.gameOverPanel.activeSelf);

void Report(string what, string changed)
{
    Console.WriteLine($"{what}: score {scene.uiController.scoreText.text}, collectables {scene.uiController.collectablesText.text}; {changed}");
}
