using UnityEngine;

/// <summary>
/// The store's preview. MenuScript shows the sniper model at showSniper while the store is open,
/// and enables this script only there.
/// </summary>
public class StoreScript : MonoBehaviour {
	public int showSniper;
}
