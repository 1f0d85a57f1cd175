/*
 * An empty component whose explicit parameterless constructor does no work.
 */
using UnityEngine;

public class LoadJSON : MonoBehaviour {
	public LoadJSON() {
	}
}
