/*
 * Builds the Dialogue Manager and GameManager prefabs, then registers the title screen as build
 * index 0 and six scenes after it that hold only a camera and a canvas tagged "Scene". It loads
 * the title and reads the object tagged GM. Then it presses Play and runs frames until _Intro is
 * active. It prints whether the same GameManager object is still found, which UI shows and whether
 * the canvas got the main camera, then presses Exit and prints the quit flag.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

// Starts the game at its title screen, as the engine would, and plays its first steps.
var gameManagerPrefab = GamePrefabs.GameManager(GamePrefabs.DialogueManager());
Engine.AddScene("Title Screen", () => GamePrefabs.TitleScene(gameManagerPrefab));
foreach (var scene in new[] { "_Intro", "Entrance", "Board Room", "Zombie Wrangler", "ZombieShooter_3D", "Contraption" })
{
    // Each scene holds a camera and its canvas tagged "Scene".
    Engine.AddScene(scene, () =>
    {
        new GameObject("Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        new GameObject("Canvas") { tag = "Scene" }.AddComponent<Canvas>();
    });
}

SceneManager.LoadScene(0);
Engine.Frame();
var gm = GameObject.FindGameObjectWithTag("GM").GetComponent<GameManager>();
Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name + "; GM created: " + gm.gameObject.name);
Console.WriteLine("Mini-game UI: room label shown " + gm.roomLabel.activeSelf + ", inventory shown " + gm.inventory.gameObject.activeSelf);

var title = GameObject.Find("Canvas").GetComponent<TitleScreen>();
Console.WriteLine("Play pressed");
title.PlayButton();
// The loop stops after 100 frames of 0.02 s, so a load that never reaches _Intro ends the run
// instead of hanging; the lines after it then report whatever scene is active.
for (int i = 0; i < 100 && SceneManager.GetActiveScene().name != "_Intro"; i++)
{
    Engine.Frame();
}
var sameGm = GameObject.FindGameObjectWithTag("GM").GetComponent<GameManager>();
Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name + "; same GM kept: " + (sameGm == gm));
Console.WriteLine("Regular UI: room label shown " + gm.roomLabel.activeSelf + ", inventory shown " + gm.inventory.gameObject.activeSelf);
Console.WriteLine("Canvas camera set: " + (GameObject.Find("Canvas").GetComponent<Canvas>().worldCamera == Camera.main));

Console.WriteLine("Exit pressed");
title.ExitGame();
Console.WriteLine("Quit requested: " + Engine.QuitRequested);
