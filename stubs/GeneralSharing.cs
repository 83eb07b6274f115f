// Stand-in for the GeneralSharing plug-in, the phone's share sheet: it prints what would be shared.
using System;
using System.IO;
using UnityEngine;

public class GeneralSharing : MonoBehaviour
{
	public void OnShareTextWithImage(string title, string message, string imageName)
	{
		Console.WriteLine("[Share] " + title + " | " + message + " | " + Path.Combine(Application.persistentDataPath, imageName));
	}
}
