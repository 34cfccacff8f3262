using System;

/// <summary>
/// Gives an enum member the text shown for it in place of its name.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class EnumStringerAttribute : System.Attribute
{
    public string Description { get; set; }
}
