using UnityEngine;

public class FollowScript : MonoBehaviour {

	public Transform player;
	public float pixelToUnits = 40;

	void Update () {

		if (player != null) {

			// The camera stays 10 units ahead of the hero, snapped to the pixel grid. E.g. at 40
			// px per unit, 12.337 becomes 493.48 px, rounds to 493, and gives back 12.325.
			float val = player.transform.position.x + 10f;

			float newValX = RoundToNearestPixel(val);

			transform.position = new Vector3(newValX, transform.position.y, transform.position.z);
		}
	}

	public float RoundToNearestPixel(float unityUnits){

		float valueInPixels = unityUnits * pixelToUnits;
		valueInPixels = Mathf.Round(valueInPixels);
		float roundedUnityUnits = valueInPixels * (1 / pixelToUnits);   
		return roundedUnityUnits; 
	}
}
