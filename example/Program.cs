// The host's part: the scene the engine would load ("Client" and "Main Camera"), the rank server on loopback, then
// about five seconds of frames. What the game does shows in its own log.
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

for (int frame = 0; frame < 150; frame++)
{
    UnityHost.Step(1f / 30f);
    Thread.Sleep(33); // real time for the server's answers
}
server.Stop();
