/*
 * Holds the third-person distance and height, printed as camera=distance/height.
 */
using UnityEngine;

public class RCC_Camera : MonoBehaviour {

	public float TPSDistance;
	public float TPSHeight;

}
