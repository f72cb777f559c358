using GS2;

/// <summary>
/// 示例， 反射效果， 需要配合移动脚本。
/// </summary>
public class ReflectMoveCD : AffectConfigData
{

    public ReflectMoveCD()
    {
        typeName = "ReflectMoveAffect";
    }
}
