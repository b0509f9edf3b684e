using System.Collections.Generic;

/// <summary>
/// Keeps returned objects, cleaned and hidden, for reuse
/// </summary>
public class Pool
{
    public List<Poolable> items = new List<Poolable>();

    public void Return(Poolable item)
    {
        item.Release();
        items.Add(item);
    }
}
