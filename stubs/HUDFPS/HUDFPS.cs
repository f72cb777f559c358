// Stand-in for the HUDFPS frames-per-second counter script: the game only switches it on and off; nothing is shown.
using UnityEngine;

public class HUDFPS : MonoBehaviour { }
