// Stand-in for the FastMobileBloom camera image effect script: nothing is rendered.
using UnityEngine;

public class FastMobileBloom : MonoBehaviour { }
