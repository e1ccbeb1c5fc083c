// Stand-in for the ad and billing SDK's component base: the SDK calls back when a rewarded ad finished
// or a purchase succeeded.
using UnityEngine;

public class SDKComponent : MonoBehaviour
{
    public virtual void OnRewardAdCompleted() { }
    public virtual void BuySucceeded() { }
}
