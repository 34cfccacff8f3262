/// <summary>
/// A cache of at most capacity values by key; adding past it drops the oldest.
/// </summary>
public class Cache<TKey, TValue>
{
    readonly int capacity;
    System.Collections.Generic.Dictionary<TKey, TValue> values = new System.Collections.Generic.Dictionary<TKey, TValue>();
    System.Collections.Generic.List<TKey> order = new System.Collections.Generic.List<TKey>();

    public Cache(int capacity)
    {
        this.capacity = capacity;
    }

    public int Count { get { return values.Count; } }

    /// <summary>
    /// Re-adding a key moves it to the newest end, so the oldest means the least recently added,
    /// and Find does not move a key. Example with capacity 2: adding a, b, a, c leaves a and c. A
    /// capacity of 0 or less keeps nothing.
    /// </summary>
    public void Add(TKey key, TValue value)
    {
        order.Remove(key);
        order.Add(key);
        values[key] = value;

        while (capacity < order.Count)
        {
            values.Remove(order[0]);
            order.RemoveAt(0);
        }
    }

    /// <summary>
    /// A miss returns default(TValue), which looks the same as a stored default value.
    /// </summary>
    public TValue Find(TKey key)
    {
        TValue value;
        return values.TryGetValue(key, out value) ? value : default(TValue);
    }

    public void Clear()
    {
        values.Clear();
        order.Clear();
    }
}
