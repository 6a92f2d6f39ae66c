/*
 * Opens the main_menu scene, plays it for 1.5 seconds and prints what is seen, then runs each
 * command-line argument as one step. A step is a wait, an Escape key press, a button press or a
 * tap on a named active object, tried in that order. After each step the scene plays one more
 * second and the result is printed.
 */
using System;
using System.Globalization;
using UnityEngine;

//玩法：dotnet run --project examples/Play -- 步骤...  每一步是要点击的物体名、按钮方法名、key:Escape 或 wait:秒数；每步之后再玩一秒
Host.open("main_menu");
Host.play(1.5f);
Console.WriteLine("start\n  " + Host.seen());
foreach (string step in args)
{
	string done = step;
	if (step.StartsWith("wait:"))
	{
		// Parsing with the invariant culture makes "wait:0.5" read as half a second whatever the
		// machine's locale is.
		Host.play(float.Parse(step.Substring(5), CultureInfo.InvariantCulture));
	}
	else if (step == "key:Escape")
	{
		Host.key(KeyCode.Escape);
	}
	else if (Host.is_button(step))
	{
		done = Host.press(step) ? "pressed " + step : step + " is not interactable";
	}
	else if (GameObject.Find(step) != null)
	{
		Host.tap(step);
		done = "tapped " + step;
	}
	else
	{
		done = "no button or object " + step;
	}
	Host.play(1);
	Console.WriteLine(done + "\n  " + Host.seen());
}
