// The start: does the host's part for the game's first scene and no more. It creates ManageCommun
// with CommunData and the splash object with BralaLixScene, as Unity would load the first scene,
// runs frames for five seconds and prints each scene the game loads with the settings it left.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

static class Program
{
    static void Main()
    {
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            CommunData comm = GameObject.Find("ManageCommun").GetComponent<CommunData>();
            Console.WriteLine("{0:F1} s: scene {1} loaded; controle {2}, couleur {3}, mode {4}, menu VR {5}, money {6}",
                Time.time, scene.name, comm.getControle(), comm.getCouleur(), comm.getMode(), comm.getMenuVR(), comm.getArgent());
        };
        new GameObject("ManageCommun").AddComponent<CommunData>();
        new GameObject("BralaLixScene").AddComponent<BralaLixScene>();
        Engine.Run(5);
        Console.WriteLine("{0:F1} s: stopped", Time.time);
    }
}
