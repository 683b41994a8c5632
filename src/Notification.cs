using UnityEngine;

/// <summary>
/// What Notif hands to each observer: who sent it, its name (the observer's method name) and its
/// data.
/// </summary>
[System.Serializable]
public class Notification
{
    public object sender;
    public string name;
    public object data;

    public Notification(object aSender, string aName, object aData)
    {
        sender = aSender;
        name = aName;
        data = aData;
    }
}
