using UnityEngine;
using cn.bmob.response;
using cn.bmob.tools;
using cn.bmob.exception;
using cn.bmob.http;

/// <summary>
/// Requests a server timestamp on start. The callback ignores both response and exception.
/// </summary>
public class Test : MonoBehaviour {

	// Use this for initialization
	void Start () {
        ServerManager.bmobUnity.Timestamp((response, exception) =>
            {
            });
		
	}
    static BmobCallback<TimeStampCallbackData> ea;
	// Update is called once per frame
	void Update () {
	
	}
}
