// Stand-in for DOTween's (Demigiant) delegates and enums: the eases and loop types the game uses.
namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public enum Ease { Linear, InQuad, OutQuad, OutQuint, InOutBack }

    public enum LoopType { Restart, Yoyo }
}
