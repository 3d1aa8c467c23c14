/*
 * Opens a Flurry analytics session when the object starts, logs a test event once every 300
 * frames, and closes the session when it is destroyed.
 */
using UnityEngine;

public class main : MonoBehaviour
{
    private string FLURRY_API = "YOUR_FLURRY_API_KEY";
    void Start()
    {
        FlurryAgent.Instance.onStartSession(FLURRY_API);
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.frameCount % 300 == 0)
        {
            FlurryAgent.Instance.logEvent("test update");
        }
    }

    void OnDestroy()
    {
        FlurryAgent.Instance.onEndSession();
    }
}
