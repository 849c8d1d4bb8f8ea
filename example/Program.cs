// The start: does the engine's part for the game's scripts. It builds the scene's objects, runs
// the game's start, then ticks a few frames and prints what a player would see.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

GameObject Hud = new GameObject("HUD");
MunitionSystem Munition = Hud.AddComponent<MunitionSystem>();
Munition.TextMunition = Hud.AddComponent<Text>();
Munition.RawImageBackground = Hud.AddComponent<RawImage>();
Munition.RawImageMunition = Hud.AddComponent<RawImage>();
GameObject Coin = new GameObject("Coin");
Coin.AddComponent<Rotate>().Speed = 90;

Global.Load();
Global.LoadColorSets();
Global.Colors = new List<Color>(new Color[Global.ColorSets[0].Colors.Count]);
Global.GenerateNewColors();
Global.UpdateTargetFrameRate();
Console.WriteLine("Colours: " + string.Join(" ", Global.Colors));

Global.MainMenu = true;
// Frames come at 60 a second.
Time.deltaTime = 1 / 60f;
for (int Frame = 0; Frame < 4; Frame++)
{
    // The finger rests on the first frame, then drags up and right.
    Input.mousePosition = new Vector3(540 + 27 * Frame, 960 + 30 * Frame, 0);
    Input.HeldButtons[0] = Frame > 0;
    Global.LastMousePosition = Global.MousePosition;
    Global.MousePosition = Global.GetMousePosition();
    Global.MouseMovement = Global.GetMouseMovement();
    Hud.SendMessage("Update");
    Coin.SendMessage("Update");
    Console.WriteLine("Frame " + Frame + ": ammo \"" + Munition.TextMunition.text + "\" " + (Munition.TextMunition.enabled == true ? "shown" : "hidden") + ", coin turned " + Coin.transform.eulerAngles.y.ToString("0.##") + " degrees, mouse moved " + Global.MouseMovement);
    Global.MainMenu = false;
}
Global.Save();
Console.WriteLine("Saved to " + Application.persistentDataPath + "/save.txt");
