/// <summary>
/// The notification a DataEventHandler receives, telling saved data from loaded data.
/// </summary>
public enum DataManagerNotification
{
    SAVED,
    LOADED
}

public delegate void DataEventHandler(DataManagerNotification notification);
