/*
 * Exposes the shared settings object typed as its base class.
 */
using UnityEngine;
public class BecomeSettings : MonoBehaviour {
	public static BecomeDataSettings Instance
	{
		get
		{
            return BecomeAOSSettings.Instance;
		}
	}
}
