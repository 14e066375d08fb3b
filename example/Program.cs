/*
 * Reads one command per line and turns it into calls on Input, PlayerLoop or SendMessage. Only the
 * frames command prints output: a status line built from GameLogger, the controller's current
 * form, its body and the main camera.
 */
using System;
using System.Globalization;
using UnityEngine;

// The host's part: registers the levels, loads level select, and plays frames from typed commands,
// one a line, until the input ends or ExitGame quits.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Levels.Register();
Application.LoadLevel("level_select");
string line;
while(!Application.hasQuit && (line = Console.ReadLine()) != null)
{
	string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if(word.Length == 0 || word[0].StartsWith("#"))
		continue;
	try
	{
		switch(word[0])
		{
			case "frames":
				// A count of zero or less plays nothing but still prints the status; a quit stops
				// the count early.
				for(int i = int.Parse(word[1]); i > 0 && !Application.hasQuit; i--)
					PlayerLoop.Frame();
				Console.WriteLine(Status());
				break;
			case "axis":
				Input.SetAxis(word[1], float.Parse(word[2]));
				break;
			case "down":
				// The press lasts one frame, since Frame clears pressed and released buttons at
				// its end.
				Input.PressButton(word[1]);
				break;
			case "up":
				Input.ReleaseButton(word[1]);
				break;
			case "mouse":
				Input.mousePosition = new Vector3(float.Parse(word[1]), float.Parse(word[2]), 0);
				break;
			case "send":
				GameObject target = GameObject.Find(word[1]);
				if(target)
					target.SendMessage(word[2]);
				else
					Console.WriteLine("unknown object: " + word[1]);
				break;
			default:
				Console.WriteLine("unknown command: " + line);
				break;
		}
	}
	catch(Exception e) when(e is FormatException || e is IndexOutOfRangeException)
	{
		// A missing word or an unparsable number lands here, and the loop goes on to the next
		// line.
		Console.WriteLine("bad command: " + line);
	}
}
if(Application.hasQuit)
	Console.WriteLine("quit");

static string Status()
{
	GameLogger logger = GameLogger.GetInstance();
	string status = Application.loadedLevelName + ": state " + logger.GetCurrentState() + ", unlocked " + logger.level;
	MorphyController controller = GameObject.FindObjectOfType(typeof(MorphyController)) as MorphyController;
	// Only while a level's controller has a form in play does the line add the form, body and
	// camera details.
	if(controller && controller.controlledMorphy)
	{
		CharacterBody body = controller.controlledMorphy.GetComponent<CharacterBody>();
		status += "; " + controller.currentForm + " at " + body.transform.position + ", mass " + body.mass + ", grounded " + body.isGrounded()
			+ ", eyes " + controller.morphyEyes.angle.ToString("F0") + "; camera " + Camera.main.transform.position;
	}
	return status;
}
