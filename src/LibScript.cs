/*
 * Initialises BC21ADLib for portrait 720x1280 with the Traditional Chinese language value and
 * starts BecomeAdPlugin for DOMAIN_21G. When the plugin reports successful initialisation, it
 * requests a front ad with an empty close callback, and iconAdView shows or hides the icon ad.
 */
using UnityEngine;
using SA.Common.Pattern;

public class LibScript : MonoBehaviour
{
    public bool flag;

    // Use this for initialization
    void Start()
    {
        Debug.Log("StartBBB");
        Debug.Log("StartAAA");
        BC21ADLib.Init(BC21ADLib.Domain._21G, BC21ADLib.Orientation.portrait, new Vector2(720f, 1280f), false, false, SystemLanguage.ChineseTraditional);
        Singleton<BecomeAdPlugin>.Instance.initAd(BecomeAdPlugin.DOMAIN_21G);

    }



    void OnEnable()
    {
        BecomeAdPlugin.InitAdComplete += initAdComplete;

    }

    void OnDisable()
    {
        BecomeAdPlugin.InitAdComplete -= initAdComplete;
    }


    public void initAdComplete(bool _flag)
    {

        flag = _flag;

       
        Debug.Log("전면광고BBB" + flag);

        if (flag)
        {
            flag = false;
            // Rechecks the singleton's flag, which matches the event argument when the event comes
            // from initAdForCorutine.
            if(Singleton<BecomeAdPlugin>.Instance.isInitSuccess)
            {
                Debug.Log("전면광고AAA");
                BC21ADLib.ReqADFront(ClosedAdFrontDel, true);
            }
            
        }
    }

 

    private void ClosedAdFrontDel()
    {
       
    }

  

    public void iconAdView(bool visible)
    {
        if (visible)
        {
            BC21ADLib.ReqADIcon(true);
        }
        else
        {

            BC21ADLib.HideADIcon();
        }
    }


}
