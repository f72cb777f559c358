/*
 * Empty MonoBehaviour with no fields or methods.
 */
using UnityEngine;
using DDebug;
using GS2;

public class Ads4399Demo : MonoBehaviour
{

}
