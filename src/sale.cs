using System;
using UnityEngine;

public class sale : MonoBehaviour {
	/// <summary>
	/// Seconds since 1970 UTC.
	/// </summary>
	public static int GetUnixTime(){
		return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
	}
}
