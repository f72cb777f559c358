using System;

/// <summary>
/// Marks a config field for the editor: the editor type and the config's method giving its options.
/// Only the run-time editor, which is not part of this build, reads them.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class CDPanelAttribute : Attribute
{
    public CDPanelAttribute(Type editorType, string hookName)
    {
    }
}
