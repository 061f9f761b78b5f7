/*
 * Keeps one SmartFox client in a static field for the whole program. The first read or write of
 * Connection creates a GameObject carrying this component, so that its OnApplicationQuit can
 * disconnect the client on exit.
 */
using UnityEngine;
using Sfs2X;
using Sfs2X.Core;

public class SmartFoxConnection : MonoBehaviour
{
	private static SmartFoxConnection mInstance;
	private static SmartFox sfs = null;
	
	/// <summary>
	/// Returns the underlying Smartfox client instance
	/// </summary>
	public static SmartFox Connection
	{
		get
		{
			if (SmartFoxConnection.mInstance == null)
			{
				GameObject manager = new GameObject("SmartFoxConnection");
				SmartFoxConnection.mInstance = manager.AddComponent(typeof(SmartFoxConnection)) as SmartFoxConnection;
			}
			
			// Creating the component does not create a client: this value stays null until the
			// setter runs, and IsInitialized reports that.
			return SmartFoxConnection.sfs;
		}
		
		set
		{
			if (SmartFoxConnection.mInstance == null)
			{
				GameObject manager = new GameObject("SmartFoxConnection");
				SmartFoxConnection.mInstance = manager.AddComponent(typeof(SmartFoxConnection)) as SmartFoxConnection;
			}
			
			SmartFoxConnection.sfs = value;
		}
	}
	
	public static bool IsInitialized
	{
		get { return (sfs != null); }
	}
	
	/// <summary>
	/// Disconnects (if not already disconnected) upon application quit.
	/// </summary>
	void OnApplicationQuit()
	{
		if (SmartFoxConnection.sfs != null && SmartFoxConnection.sfs.IsConnected)
			SmartFoxConnection.sfs.Disconnect();
	}
}
