using UnityEngine;

/// <summary>
/// Stand-in for the Android channel bridge (ads, more games, customer service, exit). The rewarded
/// ad is reported watched at once and its callback runs; the rest prints what the channel would
/// show.
/// </summary>
public class AndroidTool
{
    public delegate void AdCallBack();

    public static AndroidTool single = new AndroidTool();

    public void CallAdEvent(AndroidToolEnum pEvent, AdCallBack pCallBack)
    {
        Debug.Log("AndroidTool: rewarded ad " + pEvent + " watched");
        pCallBack();
    }

    public void Ad2Func()
    {
        Debug.Log("AndroidTool: interstitial ad");
    }

    public void OpenGame()
    {
        Debug.Log("AndroidTool: level opened");
    }

    public void Hide()
    {
        Debug.Log("AndroidTool: hide");
    }

    public void MoreGame()
    {
        Debug.Log("AndroidTool: more games");
    }

    public void KeFu()
    {
        Debug.Log("AndroidTool: customer service");
    }

    public void QuitGame()
    {
        Debug.Log("AndroidTool: quit");
        Application.Quit();
    }
}
