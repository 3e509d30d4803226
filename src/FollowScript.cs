/*
 * Keeps this object 10 units ahead of the player on x, snapped to the pixel grid; for example,
 * 3.013 × 40 = 120.52 rounds to 121, giving 3.025.
 */
using UnityEngine;

public class FollowScript : MonoBehaviour {

	public Transform player;
	public float pixelToUnits = 40;

	void Update () {

		if (player != null) {

			transform.position = new Vector3(RoundToNearestPixel(player.transform.position.x + 10f), transform.position.y, transform.position.z);
		}
	}

	public float RoundToNearestPixel(float unityUnits){

		float valueInPixels = unityUnits * pixelToUnits;
		valueInPixels = Mathf.Round(valueInPixels);
		return valueInPixels * (1 / pixelToUnits);
	}
}
