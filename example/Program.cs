// Starts CodeRaider as Unity would: the menu scene first, a frame about every 16 ms, and each line typed is a button's click, one a frame.
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;

string server = System.Environment.GetEnvironmentVariable("SCORES_SERVER") ?? "http://127.0.0.1:8080";
Static.endpointGetScores = server + "/scores/get";
Static.endpointSaveScore = server + "/scores/save";

BlockingCollection<string> typed = new BlockingCollection<string>();
// Reading on its own thread keeps frames running while no line is typed; as a background thread it
// does not keep the process alive after the loop ends.
new Thread(() =>
{
    string line;
    while ((line = System.Console.ReadLine()) != null)
    {
        typed.Add(line.Trim());
    }
    typed.CompleteAdding();
}) { IsBackground = true }.Start();

Host host = new Host(0);
string shown = null;
Stopwatch clock = Stopwatch.StartNew();
while (true)
{
    // The step is the real time since the previous frame, sleep and drawing included; the first
    // frame gets almost zero.
    host.frame((float)clock.Elapsed.TotalSeconds);
    clock.Restart();
    string screen = host.screen();
    if (screen != shown)
    {
        System.Console.WriteLine(screen);
        shown = screen;
    }
    if (host.ended || typed.IsCompleted)
    {
        break;
    }
    // At most one typed line is clicked per frame.
    if (typed.TryTake(out string button) && button.Length > 0 && !host.click(button))
    {
        System.Console.WriteLine("unknown button: " + button);
    }
    Thread.Sleep(16);
}
