// The start: makes the scene named on the command line (BecomeAdSample by default), runs it until
// nothing waits, then presses the button named by each line of input.
using System;
using UnityEngine;

GameObject scene = new GameObject(args.Length > 0 ? args[0] : "BecomeAdSample");
if (args.Length > 0 && args[0] == "LibScript")
    scene.AddComponent<LibScript>();
else
    scene.AddComponent<BecomeAdSample>();

Host.Run();
for (string line; (line = Console.ReadLine()) != null;)
    Host.Run(line.Trim());
Host.Quit();
