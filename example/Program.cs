using System;
using System.Linq;
using UnityEngine;

// The start: builds scene 0 and plays one short round in intervention mode as a user would, printing
// what changes. The first argument is the upload address (PHPLink); without one the upload logs its
// error and the scene restarts.
Scena.Nacti(args.Length > 0 ? args[0] : "");
var s = Scena.aktualni;
string posledni = "";

Hraj(1f);
Console.WriteLine("-> intervention mode");
s.sut.startZasah();
Input.mousePosition = new Vector3(1200f, 600f, 0f);
Hraj(1f);
Console.WriteLine("-> wheel: wider spray");
Input.mouseScrollDelta = new Vector2(0f, 1f);
Hraj(3f);
Console.WriteLine("-> left button: water on, the jets on the top fire");
Input.released[0] = true;
for (int i = 0; i < 1000 && !s.hitTest.topFire.blockAll; i++) Hraj(EngineLoop.step);
Console.WriteLine("-> left button: water off");
Input.released[0] = true;
Hraj(1f);
Console.WriteLine("-> name typed, end panel's button");
s.php.ti.text = "Hasic";
s.php.submit();
Hraj(EngineLoop.step);
Console.WriteLine(Scena.aktualni != s ? "scene restarted: menu back" : "scene not restarted");

void Hraj(float seconds)
{
    for (int i = 0; i < Math.Round(seconds / EngineLoop.step); i++)
    {
        EngineLoop.Step();
        var m = s.mist;
        var varovani = new[] { m.pP1, m.pO1, m.pC1 }.Where(o => o.activeSelf).Select(o => o.name);
        var front = s.hitTest.vybuch.exp;
        string stav = $"fire {s.hitTest.topFire.fireRange:0.0} | count {s.time.tx.text} | warnings [{string.Join(",", varovani)}]"
            + $" | steam {s.hitTest.steamPS.emission.rateOverTime} | front {(front.activeSelf ? front.transform.position.z.ToString("0.0") : "-")}"
            + $" | kept time {s.time.vystupniCas}";
        if (stav != posledni) Console.WriteLine($"{EngineLoop.time:0.00}s  {stav}");
        posledni = stav;
    }
}
