/// <summary>
/// Something that gives the name of its attribute as text.
/// </summary>
public interface ICaAttr
{
    string GetNameAttr();
}
