// Stands in for Photon PUN's serialization stream: values are read back in the order they were sent.
using System.Collections.Generic;

public class PhotonStream
{
    private readonly Queue<object> _values;

    public PhotonStream(bool write, object[] incoming)
    {
        isWriting = write;
        _values = new Queue<object>(incoming ?? new object[0]);
    }

    public bool isWriting { get; private set; }

    public void SendNext(object value)
    {
        _values.Enqueue(value);
    }

    public object ReceiveNext()
    {
        return _values.Dequeue();
    }

    /// <summary>
    /// The values written and not yet read, in order.
    /// </summary>
    public object[] ToArray()
    {
        return _values.ToArray();
    }
}

public struct PhotonMessageInfo
{
}
