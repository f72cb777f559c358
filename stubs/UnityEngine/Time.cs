// Stand-in for Unity's Time: simulated clocks advanced by UnityHost.Step (no wall clock).
namespace UnityEngine
{
    public static class Time
    {
        internal const float fixedDeltaTime = 0.02f;
        static double _time, _fixedTime, _unscaledTime;
        static float _deltaTime, _unscaledDeltaTime;
        static bool inFixed;

        public static float time { get { return (float)(inFixed ? _fixedTime : _time); } }
        public static float deltaTime { get { return inFixed ? fixedDeltaTime : _deltaTime; } }
        public static float unscaledDeltaTime { get { return _unscaledDeltaTime; } }
        public static float realtimeSinceStartup { get { return (float)_unscaledTime; } }
        public static float timeScale { get; set; } = 1f;
        internal static int frameCount { get; private set; }

        internal static void BeginFrame(float dt)
        {
            frameCount++;
            _unscaledDeltaTime = dt;
            _unscaledTime += dt;
            _deltaTime = dt * timeScale;
            _time += _deltaTime;
        }
        // Fixed steps catch up with scaled time, as in Unity (none while timeScale is 0).
        internal static bool NextFixedStep()
        {
            // Unlike Unity, which caps a frame's time with maximumDeltaTime, nothing limits the
            // catch-up here: a 1-second frame runs 50 fixed steps before Update.
            if (_fixedTime + fixedDeltaTime > _time + 1e-6) return false;
            _fixedTime += fixedDeltaTime;
            inFixed = true;
            return true;
        }
        internal static void EndFixed() { inFixed = false; }

        internal static void Reset()
        {
            _time = _fixedTime = _unscaledTime = 0;
            _deltaTime = _unscaledDeltaTime = 0;
            inFixed = false;
            timeScale = 1f;
            frameCount = 0;
        }
    }
}
