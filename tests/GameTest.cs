using System;
using UnityEngine;

// Every test starts on an empty world: the game is full of static singletons.
public abstract class GameTest : IDisposable
{
    protected GameTest() { UnityHost.Reset(); }

    public virtual void Dispose() { UnityHost.Reset(); }
}
