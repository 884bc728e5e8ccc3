// The start: does what the Unity player does with the scene. Reads mouse commands from stdin and
// prints what the game shows after each.
using System.Globalization;
using System.Linq;
using UnityEngine;

CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
UnityEngine.Random.InitState(args.Length > 0 ? int.Parse(args[0]) : 1);
GameScene.Build();
Host.Frame(0.02f);
System.Console.WriteLine(Status());
Vector2 mouse = Vector2.zero;
string line;
while ((line = System.Console.ReadLine()) != null)
{
    string[] word = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
    if (word.Length == 3 && (word[0] == "down" || word[0] == "move") && float.TryParse(word[1], out float x) && float.TryParse(word[2], out float y))
    {
        mouse = new Vector2(x, y);
        Host.SetMouse(mouse, true);
        Host.Frame(0.02f);
    }
    else if (word.Length == 1 && word[0] == "up")
    {
        Host.SetMouse(mouse, false);
        Host.Frame(0.02f);
    }
    else if (word.Length == 2 && word[0] == "wait" && float.TryParse(word[1], out float seconds))
    {
        for (int i = 0; i < System.Math.Round(seconds * 50); i++)
        {
            Host.Frame(0.02f);
        }
    }
    else
    {
        System.Console.WriteLine("commands: down X Y (press at pixel X, Y), move X Y (drag there), up (release), wait S (S seconds)");
    }
    System.Console.WriteLine(Status());
}

static string Status()
{
    static string At(Component c) => $"({c.transform.position.x:0.0},{c.transform.position.y:0.0})";
    Uimanager ui = Uimanager.instance;
    Controil player = Controil.instance;
    var archers = ManagerEnamy.instance.enamyOnSceen.Select(a => At(a.transform));
    var runners = UnityEngine.Object.FindObjectsOfType<Enmayrun>().Select(At);
    int arrows = UnityEngine.Object.FindObjectsOfType<Arrow>().Count(a => a.inshot && a.transform.position.y > -5)
        + UnityEngine.Object.FindObjectsOfType<BallLauncher>().Count(b => b.inshow && b.transform.position.y > -5);
    var items = UnityEngine.Object.FindObjectsOfType<FlyflowSin>().Select(f => (f.CompareTag("hp") ? "hp" : "killall") + At(f));
    return $"t={Time.time:0.00} score={ui.textScore.text} hpbar={ui.sliderHp.value:0} health={player.checkDie} {(player.isdie ? "dead" : "alive")}"
        + $" lost={(ui.panelLost.activeSelf ? "shown" : "hidden")} archers=[{string.Join(" ", archers)}] runners=[{string.Join(" ", runners)}]"
        + $" arrows={arrows} items=[{string.Join(" ", items)}]";
}
