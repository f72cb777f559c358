using System;

/// <summary>
/// Marks a config field for the editor: the editor type and the config's method giving its options.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class CDPanelAttribute : Attribute
{
    public Type editorType;
    public string hookName;

    public CDPanelAttribute(Type editorType, string hookName)
    {
        this.editorType = editorType;
        this.hookName = hookName;
    }
}
