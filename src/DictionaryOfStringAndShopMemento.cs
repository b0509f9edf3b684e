using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using PolyandCode.UI;

/// <summary>
/// The saved shop state by product ID
/// </summary>
[Serializable]
public class DictionaryOfStringAndShopMemento : Dictionary<string, ShopMemento>
{
    public DictionaryOfStringAndShopMemento()
    {
    }

    protected DictionaryOfStringAndShopMemento(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }
}
