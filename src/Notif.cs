using System.Collections;
using System.Collections.Generic;
using UnityScript.Lang;
using UnityEngine;

[System.SerializableAttribute]

/// <summary>
/// NotificationCore class.
/// Can be used as an autoinstantiating singleton, or instantiated within another game object.
/// </summary>
public class Notif : MonoBehaviour
{
	[System.NonSerializedAttribute]
	private static Notif _instance ;
		
	/// <summary>
	/// Initialization.
	/// </summary>
	public Hashtable notifications ;

	/// <summary>
	/// Unity runs this when the component is created, so the table exists before any Add.
	/// </summary>
	public Notif(){
		notifications = new Hashtable();
	}

	/// <summary>
	/// AutoInstantiate
	/// </summary>
	public  static Notif getInstance (){
		// Unity's null check also counts a destroyed hub as missing, so a fresh hub object is made
		// then.
		if (!_instance){
			GameObject obj = new GameObject("Default Notification Center");
			_instance = ((Notif)(obj.AddComponent(typeof(Notif))));
		}
		return _instance;
	}
	
	/// <summary>
	/// Add the specified observer, name and sender. OVERLOADED function.
	/// </summary>
	public  virtual  void Add ( object observer , string name  )  {
		// Add Observer based on notification name only (and not games sender)
		Add(observer, name, null);
	}

	public  virtual  void Add ( object observer , string name , object sender  )  {
		// Ensure each notification has a name
		if (name == null || name == string.Empty)
		{
			Debug.Log("Null name specified for notification in Add.");
		}
		else
		{
			// If key does not already exist, create a new entry for this notification name
			if (notifications[name] == null)
			{
				notifications[name] = new List<Component>();
			}
			
			// Add the given observer to the notification name entry
			List<Component> observerList =( List<Component>)notifications[name];
			// Observers must be Components, or the cast throws; each one is listed at most once
			// per name.
			if (!observerList.Contains(((Component)(observer)))) {
				observerList.Add(((Component)(observer)));
			}
		}
	}
	
	/// <summary>
	/// Remove the specified observer and name.
	/// </summary>
	public  virtual  void Remove ( object observer , string name  )  {
		// An unknown name reads as null and nothing happens.
		List<Component> observerList = (List<Component>)notifications[name];
		if (observerList != null)
		{
			if (observerList.Contains(((Component)(observer))))
			{
				observerList.Remove(((Component)(observer)));
			}
			
			// If no more observers, remove the empty hasharray table
			if (observerList.Count == 0)
			{
				// Empty lists are dropped, so the name reads as absent again.
				notifications.Remove(name);
			}
		}
	}
	
	/// <summary>
	/// Dispatch the specified aSender, aName and aData. OVERLOADED function.
	/// </summary>
	public  virtual  void Dispatch ( object aSender , string aName  )  {
		// Define a new notification with the given sender and name, then dispatch
		Dispatch(aSender, aName, null);
	}

	public  virtual  void Dispatch ( object aSender , string aName , object aData  )  {
		Dispatch(new Notification(aSender, aName, aData));
	}

	public  virtual  void Dispatch ( Notification aNotification  )  {
		// Ensure each notification has a name
		if (aNotification.name == null || aNotification.name == string.Empty)
		{
			Debug.Log("Null name sent to Dispatch.");
			return ;
		}
		
		// Fetch the entry in the dictionary for this notification name
		List<Component> observerList =( List<Component>)notifications[aNotification.name];
		if (observerList == null)
		{
			return ;
		}
		// Destroyed observers are gathered and removed after the loop, because removing them
		// during the foreach would break the enumeration.
		List<Component> inactive = new List<Component>();
		
		// Send message to all observers
		foreach (Component observer in observerList)
		{
			// Remember any objects with missing parent, we'll be getting rid of those next
			if (!observer)
			{
				inactive.Add(observer);
			}else{
				// Send a message to each observer with the given notification name, 
				// with the Notification class as a parameter
				observer.SendMessage(aNotification.name, aNotification, SendMessageOptions.DontRequireReceiver);
			}
		}
		
		// Tidy up references to inactive game objects
		foreach (Component deadObserver in inactive)
		{
			observerList.Remove(deadObserver );
		}
	}	
}
