/// <summary>
/// One shared instance of T, made on first use of Inst. Managers and tables derive from it as
/// Singleton&lt;Self&gt; and are reached everywhere through Singleton&lt;T&gt;.Inst.
/// </summary>
public class Singleton<T> where T : class, new()
{
    private static T inst;

    public static T Inst
    {
        get
        {
            if (null == inst)
                inst = new T();
            return inst;
        }
    }
}
