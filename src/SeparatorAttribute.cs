/// <summary>
/// Marks the start of a group of fields on a script, with an optional title.
/// </summary>
[System.AttributeUsage(System.AttributeTargets.Field, AllowMultiple = true)]
public class SeparatorAttribute : System.Attribute
{
    public string title { get; private set; }

    public SeparatorAttribute() { }

    public SeparatorAttribute(string title)
    {
        this.title = title;
    }
}
