// Stand-in for the Android analytics plug-in and its singleton base: it sends nothing and prints
// the view it is given.
using UnityEngine;

namespace SA.Common.Pattern {
	public class Singleton<T> where T : new() {
		public static T instance = new T ();
	}
}

public class AndroidGoogleAnalytics : SA.Common.Pattern.Singleton<AndroidGoogleAnalytics> {
	public void SendView (string view) {
		Debug.Log ("[analytics] view: " + view);
	}
}
