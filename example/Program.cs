// The host's part: the scene the engine would load ("Client", "Main Camera" and the main frame), the two screens the
// start opens as prefabs, the rank server on loopback, then about five seconds of frames. What the game does shows in
// its own log; the screens up are named after the first frame and at the end.
using System;
using System.Linq;
using System.Threading;
using GameHttps;
using UnityEngine;

var server = new RankServerStandIn();
Https.ServerUrl = server.Start();

new GameObject("Main Camera").AddComponent<Camera>();
var client = new GameObject("Client");
client.AddComponent<GS2GameLauncher>();
var music = client.AddComponent<SoundBgMusicHelp>();
music.Bg1 = Resources.Load<AudioClip>("Bg1");
music.Bg2 = Resources.Load<AudioClip>("Bg2");
music.Bg3 = Resources.Load<AudioClip>("Bg3");
client.GetComponent<AudioSource>().clip = music.Bg1;
client.AddComponent<HUDFPS>().enabled = false; // the scene keeps it off until the loading screen goes
client.AddComponent<RecordInitialization>();
var shrink = Prefabs.Child(Prefabs.Scene<MainFrameUI>("MainFrameUI").gameObject, "Frame", typeof(Animation));
Prefabs.Clips(shrink.GetComponent<Animation>(), "startGame");
shrink.transform.SetAsFirstSibling(); // the frame's first child plays its shrink
Prefabs.Make<LoadingUI>("LoadingUI");
Prefabs.Make<MainUI>("MainUI");

void ScreensUp() => Console.WriteLine("Screens up: " + string.Join(", ", new (string, UnityEngine.Object)[] {
    ("main frame", MainFrameUI.Instance), ("loading screen", LoadingUI.Instance), ("main menu", MainUI.Instance) }
    .Where(s => s.Item2).Select(s => s.Item1)));

for (int frame = 0; frame < 150; frame++)
{
    UnityHost.Step(1f / 30f);
    if (frame == 0) ScreensUp();
    Thread.Sleep(33); // real time for the server's answers
}
server.Stop();
ScreensUp();
