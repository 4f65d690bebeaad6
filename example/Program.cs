// The start: does Unity's part and no more. Loads the menu, reads commands a line at a time,
// runs frames at 60 a second and prints what the screen would show.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Scenes must be registered before Begin, because Load runs the builder straight from the registry
// and an unknown name throws KeyNotFoundException.
Scenes.Register();
Host.Begin("Start");
Console.WriteLine("commands: wait S | start | quit | pause | play | skill | restart | esc | drag left|right X Y | release left|right");
string line;
// Host.quit is tested before each read, so a command that calls Application.Quit ends the loop
// without waiting for more input.
while(!Host.quit && (line = Console.ReadLine()) != null)
{
	var a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	float x = 0, y = 0;
	// A case is true only when its words parse and its target exists. Run turns any call into true
	// so the call can end the && chain. "pause" and "play" also need their button to be showing,
	// so pausing twice is refused.
	bool done = (a.Length > 0 ? a[0] : "") switch {
		"wait" => a.Length == 2 && Number(a[1], out x) && Run(() => Wait(x)),
		"start" => Find<StartConstroll>() is { } s && Run(s.MyStart),
		"quit" => Find<ExitQuit>() is { } e ? Run(e.ExitOrQuit) : Find<GameControll>() is { } g && Run(g.ExitQuit),
		"pause" => Find<GameControll>() is { } g && g.stopButtomGameObject.activeSelf && Run(g.Stop),
		"play" => Find<GameControll>() is { } g && g.playButtomGameObject.activeSelf && Run(g.Play),
		"skill" => Find<Jinenglan>() is { } j && Run(j.OnClickCd),
		"restart" => Find<GameControll>() is { } g && Run(g.Restart),
		"esc" => Run(() => { Host.Press(KeyCode.Escape); Host.Frame(1 / 60f); }),
		"drag" => a.Length == 4 && Stick(a[1]) is { } t && Number(a[2], out x) && Number(a[3], out y) && Run(() => t.Drag(new Vector2(x, y))),
		"release" => a.Length == 2 && Stick(a[1]) is { } t && Run(t.Release),
		_ => false
	};
	if(!done) Console.WriteLine($"not a command here: {line}");
}
if(Host.quit) Console.WriteLine("Application.Quit: the program ends");

static bool Run(Action act) { act(); return true; }
static bool Number(string s, out float value) => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
// Returns the first component of type T on an active scene object, in Host.Objects order, or null.
// A command meant for the other scene therefore falls through to the error line.
static T Find<T>() where T : class => Host.Objects.Where(o => o.activeSelf).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
static SimpleTouchController Stick(string name) => name is "left" or "right" ? GameObject.Find(name)?.GetComponent<SimpleTouchController>() : null;

static void Wait(float seconds)
{
	// Frames are counted by rounding, so "wait 0.5" runs 30 frames and "wait 0.01" still runs one.
	// A quit stops the run early.
	for(int i = 0; i < Math.Round(seconds * 60) && !Host.quit; i++) Host.Frame(1 / 60f);
	var shown = Host.Objects.Where(o => o.activeSelf).ToList();
	Console.WriteLine($"[{Host.Scene}] timeScale {Time.timeScale}");
	Console.WriteLine(string.Join(" | ", shown.Where(o => o.GetComponent<Text>() != null).Select(o => $"{o.name}: {o.GetComponent<Text>().text.Replace('\n', ' ')}")
		.Concat(shown.Where(o => o.GetComponent<Image>() != null).Select(o => $"{o.name}: {o.GetComponent<Image>().fillAmount:F2}"))));
	// Objects with no component at all, such as the button and hint objects that Scenes makes with
	// Go, are listed by name alone.
	Console.WriteLine("shown: " + string.Join(", ", shown.Where(o => o.tag == "Untagged" && o.GetComponent<Component>() == null).Select(o => o.name)));
	Console.WriteLine("objects: " + string.Join(", ", shown.Where(o => o.tag != "Untagged").GroupBy(o => o.tag).Select(g => $"{g.Key} {g.Count()}")));
	foreach(var o in shown.Where(o => o.tag is "feiji" or "boss"))
		Console.WriteLine($"{o.name} at ({o.transform.position.x:F2}, {o.transform.position.y:F2})" + (o.GetComponent<Boss1>() is { } b ? $" {b.g_bossEnum} hp {b.hp}" : ""));
	// Repeats are folded into a count, as in "name x3". The list is then cleared, so the next
	// report covers only sounds played since this one.
	Console.WriteLine("sounds: " + string.Join(", ", Host.Sounds.GroupBy(n => n).Select(g => g.Count() > 1 ? $"{g.Key} x{g.Count()}" : g.Key)));
	Host.Sounds.Clear();
}
